/*
 * Nine option-list providers each build and return a new List<string> of fixed lowercase keywords,
 * typed as object. Each call creates a fresh list, so a caller that changes one list does not
 * affect later calls. Entries come back in the order they are written.
 */
namespace MControls.CGItemWrappers
{
    public class AlignItemsSource
    {
        public object GetValues()
        {
            return new System.Collections.Generic.List<string>()
            {
                "center", "left", "right",
                "top", "top-left", "top-right",
                "bottom", "bottom-left", "bottom-right"
            };
        }
    }

    public class FontStylesItemsSource
    {
        public object GetValues()
        {
            // Returns only two entries. The trailing comma and the blank lines are allowed inside
            // a collection initializer and add nothing.
            return new System.Collections.Generic.List<string>
            {
                "uppercase", "lowercase", 


            };
        }
    }

    public class YesNoItemsSource
    {
        public object GetValues()
        {
            return new System.Collections.Generic.List<string>() { "yes", "no" };
        }
    }

    public class MoveTypeItemsSource
    {
        public object GetValues()
        {
            return new System.Collections.Generic.List<string>() { "linear", "accel-both", "accel-start", "accel-stop" };
        }
    }

    public class InterlaceItemsSource
    {
        public object GetValues()
        {
            return new System.Collections.Generic.List<string>() { "auto", "top", "bottom", "progressive" };
        }
    }

    public class ScaleItemsSource
    {
        public object GetValues()
        {
            return new System.Collections.Generic.List<string>() { "fit-ar", "exact-fit", "no-scale", "shrink-to-fit", "shrink-to-fit-ar", "cover-ar", "text-scale" };
        }
    }

    public class PlayModeItemsSource
    {
        public object GetValues()
        {
            return new System.Collections.Generic.List<string>() { "loop", "onetime", "onetime-hide" };
        }
    }

    public class TrueFalseItemsSource
    {
        public object GetValues()
        {
            // These are lowercase strings, unlike bool.ToString(), which yields "True" and
            // "False".
            return new System.Collections.Generic.List<string>() { "true", "false" };
        }
    }

    public class ShapeTypeSource
    {
        public object GetValues()
        {
            // Twelve entries: "rect", the six numbered "block" variants, then five named shapes.
            return new System.Collections.Generic.List<string>()
            {
                "rect", "block-1", "block-2", "block-3", "block-4", "block-5", "block-6",  "circle", "ellipse", "triangle","polygon", "star"
            };
        }
    }
}
