/*
 * Chains the sampled points of several cubic segments into one series and adds a final point that
 * holds the last Y out to RepeatEnd.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public class RepeatingCubic : AbstractGraphData<System.Windows.Point>
    {
        private List<CubicGraphData> Graphs { get; set; } = null!;

        public double RepeatEnd { get; set; }
        public override double YStart
        {
            get
            {
                if (this.Graphs == null || this.Graphs.Count == 0)
                {
                    return 0;
                }

                // The Y range comes from the stored Series of the first cubic only, not from its
                // sampled points or later segments; with no graphs it is 0.
                return this.Graphs.First().Series.Select(p => p.Y).Min();
            }
            set { }
        }
        public override double YEnd
        {
            get
            {
                if (this.Graphs == null || this.Graphs.Count == 0)
                {
                    return 0;
                }

                return this.Graphs.First().Series.Select(p => p.Y).Max();
            }
            set { }
        }

        public override IEnumerator<System.Windows.Point> GetEnumerator()
        {
            double lastY = 0;

            foreach (var g in Graphs)
            {
                foreach (var p in g)
                {
                    lastY = p.Y;
                    yield return p;
                }
            }

            // With no points at all, this closing point has Y = 0.
            yield return new System.Windows.Point(this.RepeatEnd, lastY);
        }
    }
}
