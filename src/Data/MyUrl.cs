/*
 * Immutable URL with a label; ToString returns the label, so anything that displays the object
 * through ToString shows the label.
 */
namespace MControls.Data
{
    public class MyUrl
    {
        public MyUrl(string url, string label)
        {
            Url = url;
            Label = label;
        }
        public string Url { get; }
        public string Label { get; }

        public override string ToString()
        {
            return Label;
        }
    }
}
