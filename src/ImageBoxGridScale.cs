/*
 * Lists three grid scales: Small, Medium and Large.
 */
namespace MControls
{
    public enum ImageBoxGridScale
    {
        Small, Medium, Large
    }
}
