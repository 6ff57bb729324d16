/*
 * Adds text outline color and width to IOutline's own pair.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface ITextOutline : IOutline
    {
        string TextOutlineColor { get; set; }
        double TextOutlineWidth { get; set; }
    }
}
