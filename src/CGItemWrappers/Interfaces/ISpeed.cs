/*
 * Exposes speed along X and along Y as separate doubles.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface ISpeed
    {
        double SpeedX { get; set; }
        double SpeedY { get; set; }
    }
}
