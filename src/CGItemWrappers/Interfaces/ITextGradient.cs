/*
 * Adds a text color string and angle to IGradient's color and angle.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface ITextGradient : IGradient
    {
        string TextColor { get; set; }
        double TextColorAngle { get; set; }
    }
}
