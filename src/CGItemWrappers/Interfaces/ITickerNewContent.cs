/*
 * Exposes one read-write string property named NewContent.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface ITickerNewContent
    {
        string NewContent { get; set; }
    }
}
