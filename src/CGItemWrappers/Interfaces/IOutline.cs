/*
 * Exposes an outline color string and a double outline width.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface IOutline
    {
        string OutlineColor { get; set; }
        double OutlineWidth { get; set; }
    }
}
