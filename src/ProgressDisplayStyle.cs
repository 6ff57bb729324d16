/*
 * Progress styles: Infinite, or one of four directions.
 */
namespace MControls
{
    public enum ProgressDisplayStyle
    {
        Infinite, LeftToRight, RightToLeft,
        BottomToTop, TopToBottom
    }
}
