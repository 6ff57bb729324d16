/*
 * Exposes one read-write string property named Path.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface IPath
    {
        string Path { get; set; }
    }
}
