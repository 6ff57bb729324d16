/*
 * Pairs a background color string with an integer alpha value.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface ISimpleColor
    {
        string BGColor { get; set; }
        int Alpha { get; set; }
    }
}
