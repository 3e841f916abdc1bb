/*
 * A fixed palette of 20 brushes handed out round-robin through the static ColourIndex, which is
 * shared across all callers; GetBrushByIndex reads a brush directly without moving that index.
 */
using System.Linq;
using System.Windows.Media;

namespace GraphViewer.Graph
{
    public static class ColourSelector
    {
        static SolidColorBrush[] mBrushes
            = new SolidColorBrush[]
            {
                Brushes.DarkBlue, Brushes.Red, Brushes.DarkGreen, Brushes.Indigo,
                Brushes.Maroon, Brushes.Blue, Brushes.Crimson, Brushes.Green, Brushes.DarkViolet,
                Brushes.Brown, Brushes.RoyalBlue, Brushes.DarkOrange, Brushes.LimeGreen,
                Brushes.DeepPink, Brushes.SaddleBrown, Brushes.DodgerBlue, Brushes.Gold,
                Brushes.Lime, Brushes.Fuchsia, Brushes.Chocolate
            };

        public static int ColourIndex { get; set; }

        public static SolidColorBrush GetNextColour()
        {
            var b = mBrushes[ColourIndex];
            // Wraps after the twentieth brush back to the first; ColourIndex is publicly settable,
            // and a value outside 0 to 19 makes the array read above it throw.
            ColourIndex = (ColourIndex + 1) % mBrushes.Length;

            return b;
        }

        public static SolidColorBrush GetBrushByIndex(int index)
        {
            // Any index at or past the palette size maps to the first brush.
            if (index >= mBrushes.Count())
                index = 0;
            return mBrushes[index];
        }
    }
}
