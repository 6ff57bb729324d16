/*
 * Raises ItemChanged with the sender and an ItemChangedArgs; the interface is internal.
 */
namespace MControls.CGItemWrappers.Interfaces
{
    public delegate void ItemChangedHandler(object sender, ItemChangedArgs e);

    internal interface IChangeNotify
    {
        event ItemChangedHandler ItemChanged;
    }
}
