/*
 * Series whose enumeration yields the stored Series points unchanged, with an End that falls back
 * to the last point's X.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public class SimpleGraphData : AbstractGraphData<System.Windows.Point>
    {
        private double start;

        public override double Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        /// <summary>
        /// Double.MinValue marks End as unset; assigning that value restores the fallback.
        /// </summary>
        private double end = Double.MinValue;

        public override double End
        {
            get
            {
                // Series X values of 0, 1 and 2.5 with End never set give 2.5; after End = 3, the
                // result is 3. An empty Series with no End gives Double.MinValue.
                if (end != Double.MinValue)
                {
                    return end;
                }

                if (0 == this.Series.Count)
                {
                    return Double.MinValue;
                }

                return this.Series.Last().X;
            }
            set
            {
                end = value;
            }
        }

        private double interval;

        public override double Interval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
            }
        }

        /// <summary>
        /// The inherited YStart and YEnd read Series, which matches what this yields.
        /// </summary>
        public override IEnumerator<System.Windows.Point> GetEnumerator()
        {
            foreach (Point p in this.Series)
            {
                yield return p;
            }
        }
    }
}
