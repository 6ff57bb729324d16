/*
 * Exposes a single read-write Text string property.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface IText
    {
        string Text { get; set; }
    }
}
