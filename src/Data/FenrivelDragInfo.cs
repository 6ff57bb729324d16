/*
 * Carries a file path with mark-in and mark-out positions held as longs.
 */
namespace MControls.Data
{
    public class FenrivelDragInfo
    {
        public string FilePath { get; set; }
        public long MarkIn { get; set; }
        public long MarkOut { get; set; }
    }
}
