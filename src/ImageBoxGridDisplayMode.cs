/*
 * Lists grid display modes: None, Client and Image.
 */
namespace MControls
{
    public enum ImageBoxGridDisplayMode
    {
        None, Client, Image
    }
}
