/*
 * Series of Y values spaced evenly along X from Start by Interval, implementing IGraphData
 * directly instead of through AbstractGraphData. The polynomial members throw
 * NotSupportedException, and CollectionChanged is raised only when a caller invokes
 * RaiseCollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public class LineGraphData : IGraphData
    {
        public double Start { get; set; }
        public double End { get; set; }
        public double Interval { get; set; }

        public string? Key { get; set; }

        public double YStart
        {
            // Min and Max run over YValues, so an empty list throws InvalidOperationException and
            // an unassigned one throws ArgumentNullException; the setters discard values.
            get => this.YValues.Min();
            set { }
        }

        public double YEnd
        {
            get => this.YValues.Max();
            set { }
        }

        public List<double> YValues { get; set; } = null!;

        public IEnumerator<Point> GetEnumerator()
        {
            // X grows by repeated addition of Interval, and End is not read. Start 10, Interval 2
            // and YValues [5, 7, 6] yield (10,5), (12,7) and (14,6).
            var lx = this.Start;
            foreach (var y in this.YValues)
            {
                yield return new Point(lx, y);
                lx += this.Interval;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private string? mXUnit;

        public string? XUnit
        {
            get
            {
                return mXUnit;
            }

            set
            {
                mXUnit = value;
            }
        }


        private string? mYUnit;

        public string? YUnit
        {
            get
            {
                return mYUnit;
            }

            set
            {
                // Stored as given, without the trailing-slash trim that AbstractGraphData applies.
                mYUnit = value;
            }
        }

        private string? mLineSeriesTitle;
        public string? LineSeriesTitle
        {
            get
            {
                return mLineSeriesTitle;
            }
            set
            {
                mLineSeriesTitle = value;
            }
        }

        /// <summary>
        /// Defaults to 0 here, whereas AbstractGraphData starts at -1.
        /// </summary>
        private int mColour;
        public int Colour
        {
            get
            {
                return mColour;
            }

            set
            {
                mColour = value;
            }
        }
        public void computeCoefficients()
        {
            throw new NotSupportedException();
        }

        public List<double>? Coefficients
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public double getY(double x)
        {
            throw new NotSupportedException();
        }

        public event NotifyCollectionChangedEventHandler? CollectionChanged;

        /// <summary>
        /// Assigning YValues raises nothing, so listeners learn of a change only through this call
        /// with the action the caller passes.
        /// </summary>
        public void RaiseCollectionChanged(NotifyCollectionChangedAction a)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(a));
            }
        }
    }
}
