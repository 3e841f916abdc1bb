/*
 * Holds the state of one chart axis for WPF data binding: its range, tick interval, decimal
 * places, units, fonts and grid styling. Most setters raise PropertyChanged only when the value
 * actually changes. Data extremes registered through AddMaxMin feed CalculateMaxMinInterval, which
 * derives a padded, rounded range and interval. setStartEndInterval then stores that result as
 * both the current bounds and the InitialStart/InitialEnd bounds. Zooming keeps a stack of
 * tick-index pairs. Push and Pop rebuild Start and End by stepping Interval up from InitialStart,
 * so the range must be calculated before any zoom is applied.
 */
using NewGraphViewer.Graph;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization;
using System.Windows.Media;

namespace GraphViewer.Graph
{
    public class AxisViewModel : IEquatable<AxisViewModel>, INotifyPropertyChanged
    {
        #region Fields

        private bool m_ShowGrid;
        public string LineSeriesTitle { get; set; }

        /// <summary>
        /// Records a zoom window as a pair of tick indices and applies it at once; the pushed pair
        /// is what Peek returns, so Adjust always works on the newest window.
        /// </summary>
        public void Push(int startIndex, int endIndex)
        {
            mZoomStack.Push(new Tuple<int, int>(startIndex, endIndex));
            var tuple = mZoomStack.Peek();
            Adjust(tuple);
        }
        public void Pop()
        {
            // An empty stack is ignored. Popping the last window restores the initial bounds
            // directly instead of going through Adjust, while deeper stacks re-apply the window
            // underneath.
            if (mZoomStack.Count == 0)
                return;
            else if (mZoomStack.Count == 1)
            {
                mZoomStack.Pop();
                Start = InitialStart;
                End = InitialEnd;
            }
            else
            {
                mZoomStack.Pop();
                var tuple = mZoomStack.Peek();
                Adjust(tuple);
            }
        }
        /// <summary>
        /// Turns tick indices into axis values by adding Interval once per index, starting from
        /// InitialStart. For example, with InitialStart 0, Interval 2 and window (3, 5), Start
        /// becomes 6 and End becomes 10, then 10.01 after the padding step.
        /// </summary>
        private void Adjust(Tuple<int, int> top)
        {
            // End is reset to the full-range end before Start moves, so listeners notified of the
            // new Start see it paired with InitialEnd rather than with the previous window's end.
            End = InitialEnd;
            var position = InitialStart;
            int i = 0;
            for (; i < top.Item1; i++)
            {
                position += Interval;
            }
            Start = position;
            // The counter carries on from the first loop, so only Item2 minus Item1 further
            // intervals are added; if Item2 is not above Item1, End starts equal to Start.
            for (; i < top.Item2; i++)
            {
                position += Interval;
            }
            End = position;
            // Pads End by a thousandth of its own value, for example 10 to 10.01 or -10 to -10.01.
            End += End / 1000.0;
        }
        /// <summary>
        /// Zoom windows as (start index, end index) pairs, newest on top.
        /// </summary>
        Stack<Tuple<int, int>> mZoomStack = new Stack<Tuple<int, int>>();
        /// <summary>
        /// Data extremes registered by callers; duplicates are kept and each removal takes out a
        /// single matching entry.
        /// </summary>
        private List<double> mMaxMinList = new List<double>();
        private string axisPosition = string.Empty;
        private SolidColorBrush foreground = new SolidColorBrush(Colors.Black);
        private bool colourMatchYGrid = true;
        private SolidColorBrush gridYLineColour = new SolidColorBrush(Colors.Black);
        private string mAxisFormat;
        private double mStart;
        private double mEnd;
        private string mXUnit = string.Empty;
        private string mYUnit = string.Empty;
        private string mYAxisTitle = string.Empty;
        private string m_FontSize = "12";
        private double mAxisFontSize = 12;
        private string m_FontWeight = "Medium";
        private string m_FontUnderline = "Underline";
        private string m_FontStyle = "Normal";
        private string m_FontFamily = "Segoe UI";

        private double gridYLineStyle;
        private double gridXLineStyle;

        #endregion

        #region Constructor

        /// <summary>
        /// CalculateMaxMinInterval divides by MinorTickFrequency, so it needs a non-zero value; a
        /// zero would throw inside that method's catch and leave the range as it was.
        /// </summary>
        public AxisViewModel()
        {
            Places = 0;
            MinorTickFrequency = 5;
            GridYLineStyle = 1d;
            GridXLineStyle = 1d;
        }

        #endregion

        #region IEquatable implementation
        /// <summary>
        /// Only units, the current Start and End, and Interval take part in equality; titles, fonts
        /// and grid settings are ignored.
        /// </summary>
        public bool Equals(AxisViewModel other)
        {
            return this.XUnit == other.XUnit && this.YUnit == other.YUnit && this.Start == other.Start && this.End == other.End && this.Interval == other.Interval;
        }
        #endregion

        #region Public Properties

        public bool ShowGrid
        {
            get { return m_ShowGrid; }
            set
            {
                if (m_ShowGrid != value)
                {
                    m_ShowGrid = value;
                    OnPropertyChanged("ShowGrid");
                }
            }
        }

        public string AxisPosition
        {
            get { return axisPosition; }
            set
            {
                if (axisPosition != value)
                {
                    axisPosition = value;
                    OnPropertyChanged("AxisPosition");
                }
            }
        }

        public SolidColorBrush Foreground
        {
            get { return foreground; }
            set
            {
                if (foreground != value)
                {
                    foreground = value;
                    OnPropertyChanged("Foreground");
                }
            }
        }

        /// <summary>
        /// Raises no notification of its own; instead it reassigns GridYLineColour from Foreground,
        /// and that setter applies the matching rule.
        /// </summary>
        public bool ColourMatchYGrid
        {
            get { return colourMatchYGrid; }
            set
            {
                if (colourMatchYGrid != value)
                {
                    colourMatchYGrid = value;
                    GridYLineColour = Foreground;
                }
            }
        }

        public SolidColorBrush GridYLineColour
        {
            get { return gridYLineColour; }
            set
            {
                // While matching is off, any assigned brush is replaced by a fresh LightGray
                // brush. Brushes compare by reference, so that new instance counts as a change and
                // PropertyChanged fires on every assignment.
                value = (colourMatchYGrid) ? value : new SolidColorBrush(Colors.LightGray);
                if (gridYLineColour != value)
                {
                    gridYLineColour = value;
                    OnPropertyChanged("GridYLineColour");
                }
            }
        }

        public string XUnit
        {
            get { return mXUnit; }
            set
            {
                if (mXUnit != value)
                {
                    mXUnit = value;
                    OnPropertyChanged("XUnit");
                }
            }
        }

        public string YUnit
        {
            get { return mYUnit; }
            set
            {
                if (mYUnit != value)
                {
                    mYUnit = value;
                    OnPropertyChanged("YUnit");
                }
            }
        }

        public string YAxisTitle
        {
            get
            {
                // The title is recomputed on every read from the static
                // AxisCreationFactory.ShareYAxes flag: shared axes show only the unit, otherwise
                // the series title comes first, e.g. "Pressure" and "bar" give "Pressure bar". A
                // value passed to the setter is replaced on the next read.
                if (AxisCreationFactory.ShareYAxes)
                    mYAxisTitle = mYUnit;
                else
                    mYAxisTitle = LineSeriesTitle + " " + mYUnit;
                return mYAxisTitle;
            }
            set
            {
                if (mYAxisTitle != value)
                {
                    mYAxisTitle = value;
                    OnPropertyChanged("YAxisTitle");
                }
            }
        }

        public string AxisFormat
        {
            get { return mAxisFormat; }
            set
            {
                if (mAxisFormat != value)
                {
                    mAxisFormat = value;
                    OnPropertyChanged("AxisFormat");
                }
            }
        }

        public double Start
        {
            get { return mStart; }
            set
            {
                if (mStart != value)
                {
                    mStart = value;
                    OnPropertyChanged("Start");
                }
            }
        }

        public double End
        {
            get { return mEnd; }
            set
            {
                if (mEnd != value)
                {
                    mEnd = value;
                    OnPropertyChanged("End");
                }
            }
        }

        public string FontSize
        {
            get { return m_FontSize; }
            set
            {
                if (m_FontSize != value)
                {
                    m_FontSize = value;
                    OnPropertyChanged("FontSize");
                }
            }
        }

        public double AxisFontSize
        {
            get { return mAxisFontSize; }
            set
            {
                if (mAxisFontSize != value)
                {
                    mAxisFontSize = value;
                    OnPropertyChanged("AxisFontSize");
                }
            }
        }

        /// <summary>
        /// These two setters notify even when the value is unchanged, unlike the other properties
        /// here.
        /// </summary>
        public double GridYLineStyle
        {
            get { return gridYLineStyle; }
            set { gridYLineStyle = value; OnPropertyChanged("GridYLineStyle"); }
        }

        public double GridXLineStyle
        {
            get { return gridXLineStyle; }
            set { gridXLineStyle = value; OnPropertyChanged("GridXLineStyle"); }
        }

        public string FontWeight
        {
            get { return m_FontWeight; }
            set
            {
                if (m_FontWeight != value)
                {
                    m_FontWeight = value;
                    OnPropertyChanged("FontWeight");
                }
            }
        }

        public string FontUnderline

        {
            get { return m_FontUnderline; }
            set
            {
                if (m_FontUnderline != value)
                {
                    m_FontUnderline = value;
                    OnPropertyChanged("FontUnderline");
                }
            }
        }

        public string FontStyle
        {
            get { return m_FontStyle; }
            set
            {
                if (m_FontStyle != value)
                {
                    m_FontStyle = value;
                    OnPropertyChanged("FontStyle");
                }
            }
        }

        public string FontFamily
        {
            get { return m_FontFamily; }
            set
            {
                if (m_FontFamily != value)
                {
                    m_FontFamily = value;
                    OnPropertyChanged("FontFamily");
                }
            }
        }

        /// <summary>
        /// Full-range bounds written by setStartEndInterval; Adjust steps from InitialStart, and
        /// Pop restores both values when the last zoom level is removed.
        /// </summary>
        public double InitialStart { get; set; }

        public double InitialEnd { get; set; }

        double interval;
        public double Interval
        {
            get { return interval; }
            set
            {
                if (interval != value)
                {
                    interval = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
                }
            }
        }

        int places;
        public int Places
        {
            get { return places; }
            set
            {
                if (places != value)
                {
                    places = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Places"));
                }
            }
        }

        int minorTickFrequency;
        public int MinorTickFrequency
        {
            get { return minorTickFrequency; }
            set
            {
                if (minorTickFrequency != value)
                {
                    minorTickFrequency = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MinorTickFrequency"));
                }
            }
        }

        #endregion
        #region Other Methods
        public void AddMaxMin(params double[] values)
        {
            mMaxMinList.AddRange(values);
            CalculateMaxMinInterval();
        }
        /// <summary>
        /// List.Remove drops only the first equal entry for each value, and values that are absent
        /// are skipped. The recalculation is a no-op once the list is empty, so the previous range
        /// stays.
        /// </summary>
        public void RemoveMaxMin(params double[] values)
        {
            values.ForEach(d => mMaxMinList.Remove(d));
            CalculateMaxMinInterval();
        }
        /// <summary>
        /// Empties the list without recalculating, so Start, End and Interval keep their last
        /// values.
        /// </summary>
        public void ClearMaxMin()
        {
            while (mMaxMinList.Count() > 0)
            {
                mMaxMinList.Remove(mMaxMinList[0]);
            }
        }
        /// <summary>
        /// These two variants change the list without recalculating, so several changes can be
        /// followed by a single explicit CalculateMaxMinInterval call.
        /// </summary>
        public void AddmMaxMinList(params double[] values)
        {
            mMaxMinList.AddRange(values);
        }
        public void RemovemMaxMinList(params double[] values)
        {
            values.ForEach(d => mMaxMinList.Remove(d));
        }

        /// <summary>
        /// Derives Places from a tenth of the span. For example, 0 to 1 gives 0.1, roundingNum
        /// gives 1, and since that is below 10 Places becomes 2; 0 to 200 gives 20 and Places 0. A
        /// zero span is treated as 2, giving Places 1.
        /// </summary>
        public void setPlaces(double min, double max)
        {
            int intPlaces = 0;
            var difference = (max - min) / 10;
            if (difference == 0)
                difference = 2;
            intPlaces = roundingNum(Math.Abs(difference));
            if (difference < 10)
            {
                Places = intPlaces + 1;
            }
            else
            {
                Places = intPlaces;
            }
        }
        /// <summary>
        /// Builds the axis range from the registered extremes in several stages. It pads the range
        /// by 5%, rounds the interval to its leading digit, aligns the interval to the minor ticks,
        /// and then snaps it to a 1/2/5 step. Nothing happens on an empty list, and any exception
        /// is swallowed, leaving the previous values.
        /// </summary>
        public void CalculateMaxMinInterval()
        {
            const decimal threshold = 0.005M;

            if (mMaxMinList.Count > 0)
            {
                try
                {
                    GraphControl graph = new GraphControl();
                    var max = (decimal)graph.CheckForNearlyZero(mMaxMinList.Max());
                    var min = (decimal)graph.CheckForNearlyZero(mMaxMinList.Min());

                    decimal interval = 0;
                    var dSE = max - min;

                    decimal topEnd = 0.1M;
                    decimal bottomStart = 0.1M;
                    decimal percentDiff;

                    // Expresses the span as a percentage of the larger value's magnitude, falling
                    // back to min's magnitude when max is zero. For example, max 100 and min
                    // 99.999 give 0.001%, which is below the threshold.
                    if (dSE == 0)
                    {
                        percentDiff = 0;
                    }
                    else if (max == 0)
                    {
                        percentDiff = (dSE * 100) / Math.Abs(min);
                    }
                    else
                    {
                        percentDiff = (dSE * 100) / Math.Abs(max);
                    }

                    int tickPlaces = 0;

                    // For example, max 10 and min 0 give a shift of 0.5, so the range runs from
                    // -0.5 to 10.5 with interval 1.1.
                    if (percentDiff > threshold)
                    {
                        decimal topBottomShift = dSE * 0.05M;//this tries to prevent the graph hitting the ceilings and floor
                        topEnd = max + topBottomShift;
                        bottomStart = min - topBottomShift;
                        interval = (topEnd - bottomStart) / 10;
                    }//these next if statements are to bring more parity with functionality of the previous graphViewer
                    else if (max == 0 && min == 0)
                    {
                        // All-zero data gets a fixed range of -1 to 1 in steps of 0.2.
                        topEnd = 1;
                        bottomStart = -1;
                        interval = 0.2M;
                    }
                    else
                    {
                        // Nearly flat data is padded by 5% of max's magnitude instead of by its
                        // tiny span, so the range does not collapse.
                        decimal topBottomShift = Math.Abs(max * 0.05M);
                        topEnd = max + topBottomShift;
                        bottomStart = min - topBottomShift;
                        interval = (topEnd - bottomStart) / 10;
                    }


                    // Rounds the interval at its leading digit, for example 1.1 becomes 1 with
                    // Places 0, and 0.034 becomes 0.03 with Places 2.
                    Places = roundingNum((double)interval);
                    interval = Math.Round(interval, Places, MidpointRounding.AwayFromZero);

                    // Rounds the minor step at its own leading digit and multiplies it back, so
                    // the major interval is a whole number of minor steps. For example, 1 divided
                    // by 5 gives 0.2, which multiplies back to 1.
                    decimal tickInterval = interval / MinorTickFrequency;

                    tickPlaces = roundingNum((double)tickInterval);
                    interval = Math.Round(tickInterval, tickPlaces, MidpointRounding.AwayFromZero) * MinorTickFrequency;


                    // Snaps both ends to multiples of the interval, with the top one step above
                    // its floor. For example, -0.5 and 10.5 with interval 1 become -1 and 11.
                    bottomStart = Math.Floor(bottomStart / interval) * interval;
                    topEnd = (Math.Floor(topEnd / interval) * interval) + interval;


                    nice_number((double)topEnd, false);
                    // The aligned span divided by 9 is snapped to a 1/2/5/10 step, e.g. 12 / 9 =
                    // 1.33 gives 1. The nice bounds are then taken from the raw min and max, here
                    // 0 and 10.
                    double niceDouble = nice_number((double)(topEnd - bottomStart) / 9.0, true);
                    double niceBottomStart = Math.Floor((double)min / niceDouble) * niceDouble;
                    double niceTopEnd = Math.Ceiling((double)max / niceDouble) * niceDouble;

                    // Any extreme within a fifth of a step of its bound pushes that bound out one
                    // more step. In the example, 0..10 becomes -1..11.
                    if ((double)max + (niceDouble / 5.0) > niceTopEnd)
                    {
                        niceTopEnd += niceDouble;
                    }
                    if ((double)min - (niceDouble / 5.0) < niceBottomStart)
                    {
                        niceBottomStart -= niceDouble;
                    }
                    // A span of two steps or less is widened by one step on each side.
                    if ((niceTopEnd - niceBottomStart) <= 2 * niceDouble)
                    {
                        niceBottomStart -= niceDouble;
                        niceTopEnd += niceDouble;
                    }

                    setStartEndInterval(niceBottomStart, niceTopEnd, niceDouble);
                }
                catch (Exception)
                {
                }
            }
        }

        //this functions purpose is to ensure Y-axis have clear grid lines over the case when the values are relatively small (i.e less than 2 decimal-palces)
        public void fudgeSEIIfNecessary(ref double start, ref double end, ref double interval)
        {
            // Acts only when start and end are within 1e-8 of each other. Each end moves out by
            // 0.1% of one plus its value, and the interval becomes half the new span. For example,
            // 5 and 5 become 4.994 and 5.006, with interval 0.006.
            if (Math.Abs(start - end) < fudgingTolerance)
            {
                start = start - Math.Round(fudgingFactor * (1 + start), fudgeRoundingDigits);
                end = end + Math.Round(fudgingFactor * (1 + end), fudgeRoundingDigits);
                interval = Math.Round((end - start) / 2, fudgeRoundingDigits);
            }
        }

        /// <summary>
        /// Rounding digits, closeness tolerance and widening factor used by fudgeSEIIfNecessary.
        /// </summary>
        int fudgeRoundingDigits = 8;
        double fudgingTolerance = 1e-8;
        double fudgingFactor = 1e-3;

        private void setStartEndInterval(double start, double end, double interval)
        {
            // Compares the new interval with the current one on a log scale; the first time,
            // Interval is 0, the ratio is infinite and the new interval is applied first.
            double intervalMod = Math.Log(interval / (Interval));

            // A larger interval is applied before the range changes and a smaller one only after,
            // so the interval in force while Start and End move is always the larger of the two.
            if (intervalMod >= 0)
                Interval = interval;

            // When the new range lies wholly below the current Start, Start moves first, otherwise
            // End does, so Start never passes End part-way through.
            if (end < Start)
            {
                Start = start;
                End = end;
            }
            else
            {
                End = end;
                Start = start;
            }
            // Pads End by a ten-thousandth of its magnitude, e.g. 11 becomes 11.0011; the padded
            // bounds are what Pop later restores.
            End += Math.Abs(End / 10000);

            if (intervalMod < 0)
                Interval = interval;

            InitialStart = Start;
            InitialEnd = End;
        }

        //returns the number of decimal places needed to reach the leading digit of the number (0 for numbers of 1 or more)
        private static int roundingNum(double aDouble)
        {
            // For example, 0.034 has a log of -1.47, which floors to -2 and returns 2, while 5
            // returns 0.
            Func<double, double> logTen = x => Math.Floor(Math.Log(x, 10.0));
            var result = logTen(aDouble);
            if (result < 0)
            {
                result = Math.Abs(result);
            }
            else
            {
                result = 0;
            }
            return (int)result;
        }

        //an attempt to simulate the behaviour of the old graphviewer.
        //this function returns a number close to the number provided that is either 1, 2, 5 or 10 times the power of 10 of the given number.
        private double nice_number(double num, bool round = true)
        {
            // With rounding, the leading fraction goes to the nearest of 1, 2, 5 or 10 using
            // cut-offs at 1.5, 3 and 7, e.g. 1.33 gives 1. Without rounding it goes up to the next
            // of them, e.g. 10.5 has fraction 1.05 and gives 20.
            double exp = Math.Floor(Math.Log(num, 10));
            double frac = num / Math.Pow(10, exp);
            int nice_frac;
            if (round)
            {
                if (frac < 1.5)
                    nice_frac = 1;
                else if (frac < 3.0)
                    nice_frac = 2;
                else if (frac < 7.0)
                    nice_frac = 5;
                else
                    nice_frac = 10;
            }
            else
            {
                if (frac <= 1.0)
                    nice_frac = 1;
                else if (frac <= 2.0)
                    nice_frac = 2;
                else if (frac <= 5.0)
                    nice_frac = 5;
                else
                    nice_frac = 10;
            }
            return nice_frac * Math.Pow(10, exp);
        }

        bool shareYAxis;
        /// <summary>
        /// Stores the flag silently; YAxisTitle reads the static AxisCreationFactory.ShareYAxes,
        /// not this property.
        /// </summary>
        public bool ShareYAxis
        {
            get { return shareYAxis; }
            set
            {
                if (shareYAxis == value)
                    return;

                shareYAxis = value;
            }
        }

        #endregion

        #region Property Changed

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion
    }
}
