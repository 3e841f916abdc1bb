/*
 * Base for a plotted data series: it stores raw points in Series and holds axis units, a title, a
 * colour and the Start, End and Interval range. Enumeration of the plotted points is left to
 * subclasses. ReplacePoints swaps the stored points and raises a Reset on CollectionChanged, while
 * AddPoints appends without raising anything. The polynomial members are defaults that do nothing,
 * return null or return 0, for subclasses to override.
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
    public abstract class AbstractGraphData<T> : IGraphData, IEnumerable<T>
    {
        public string? Key { get; set; }

        public AbstractGraphData()
        {
            Series = new List<Point>();

            // Colour starts at -1 until a caller assigns one.
            Colour = -1;
        }

        public List<Point> Series { get; set; }
        public void ReplacePoints(IEnumerable<Point> points)
        {
            this.Series.Clear();
            // Listeners hear one Reset after the whole swap rather than one event per point.
            this.AddPoints(points);

            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

        }

        public void AddPoints(IEnumerable<Point> points)
        {
            // No event is raised here; only ReplacePoints notifies listeners.
            this.Series.AddRange(points);
        }
        public virtual double YStart
        {
            // Reads Series, not the enumerated points, and gives 0 for an empty series through
            // DefaultIfEmpty; the setter discards values. Series Y values of 3, -1 and 5 give
            // YStart -1 and YEnd 5.
            get => Series.Select(p => p.Y).DefaultIfEmpty().Min();
            set { }
        }

        public virtual double YEnd
        {
            get => Series.Select(p => p.Y).DefaultIfEmpty().Max();
            set { }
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
                // Strips every trailing slash, so "m/s//" becomes "m/s"; assigning null throws
                // NullReferenceException.
                mYUnit = value!.TrimEnd('/');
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

        private double start;

        public virtual double Start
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

        private double end;

        public virtual double End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
            }
        }

        private double interval;

        public virtual double Interval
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

        public abstract IEnumerator<T> GetEnumerator();

        public virtual void computeCoefficients()
        {
        }

        public virtual List<double>? Coefficients
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Default for series with no formula; subclasses that sample a function override it.
        /// </summary>
        public virtual double getY(double x)
        {
            return 0;
        }


        /// <summary>
        /// The non-generic enumerator forwards to the subclass's typed one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler? CollectionChanged;
    }
}
