/*
 * Adds a DoPreview call to the switchable source contract.
 */
namespace MControls.Business
{
    public interface IExternalControlBusinessInterface : ISwitchBusinessInterface
    {
        void DoPreview();
    }
}
