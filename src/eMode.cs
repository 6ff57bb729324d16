/*
 * Mode values with explicit numbers: default 0, add 1, drag 2.
 */
namespace MControls
{
    public enum eMode
    {
        eM_Default=0,
        eM_Add=1,
        eM_Drag=2
    }
}
