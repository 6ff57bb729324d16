/*
 * Exposes a color string and a color angle as a double.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface IGradient
    {
        string Color { get; set; }
        double ColorAngle { get; set; }
    }
}
