using System.Windows;

#nullable enable

namespace GraphViewer.Graph.Results
{
    /// <summary>
    /// movie data representations ARE NOT sequential.
    /// we replace the series of individual movie frames
    /// </summary>
    public class SimpleMovieGraphData : SimpleGraphData
    {
        private double yStart;

        /// <summary>
        /// The Y range is stored rather than derived from Series, so it stays fixed while frames
        /// are swapped. Both bounds are 0 until set.
        /// </summary>
        public override double YStart
        {
            get
            {
                return this.yStart;
            }

            set
            {
                this.yStart = value;
            }
        }

        private double yEnd;

        public override double YEnd
        {
            get
            {
                return this.yEnd;
            }

            set
            {
                this.yEnd = value;
            }
        }
    }
}
