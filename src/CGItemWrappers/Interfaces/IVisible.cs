/*
 * Pairs a Show flag with an integer Alpha; ISimpleColor declares the same Alpha signature.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public interface IVisible
    {
        bool Show { get; set; }
        int Alpha { get; set; }
    }
}
