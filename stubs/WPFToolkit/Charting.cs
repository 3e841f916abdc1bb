// Stand-in for the WPF Toolkit's charting types (System.Windows.Controls.DataVisualization.Charting).
// A plain replacement with only the members the suite calls: it keeps the chart's series and axes,
// the axis ranges and the series' points, and draws nothing itself.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisLocation
    {
        Auto,
        Left,
        Top,
        Right,
        Bottom
    }

    public enum AxisOrientation
    {
        None,
        X,
        Y
    }

    /// <summary>A series a chart shows.</summary>
    public interface ISeries
    {
        object Title { get; }
    }

    /// <summary>A chart: its title, series and axes.</summary>
    [ContentProperty("Series")]
    public class Chart : Control
    {
        public Collection<ISeries> Series { get; } = new ObservableCollection<ISeries>();

        public Collection<Axis> Axes { get; } = new ObservableCollection<Axis>();
    }

    /// <summary>An axis of a chart.</summary>
    public abstract class Axis : Control
    {
        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(AxisLocation), typeof(Axis), new PropertyMetadata(AxisLocation.Auto));

        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(AxisOrientation), typeof(Axis), new PropertyMetadata(AxisOrientation.None));

        public AxisLocation Location
        {
            get { return (AxisLocation)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        public AxisOrientation Orientation
        {
            get { return (AxisOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        protected virtual void OnInvalidated(RoutedEventArgs args)
        {
            InvalidateMeasure();
        }
    }

    /// <summary>An axis that shows a title, labels, tick marks and grid lines.</summary>
    public abstract class DisplayAxis : Axis
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(DisplayAxis), null);

        public static readonly DependencyProperty ShowGridLinesProperty =
            DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(DisplayAxis), new PropertyMetadata(false));

        public static readonly DependencyProperty GridLineStyleProperty =
            DependencyProperty.Register("GridLineStyle", typeof(Style), typeof(DisplayAxis), null);

        public static readonly DependencyProperty AxisLabelStyleProperty =
            DependencyProperty.Register("AxisLabelStyle", typeof(Style), typeof(DisplayAxis), null);

        public static readonly DependencyProperty TitleStyleProperty =
            DependencyProperty.Register("TitleStyle", typeof(Style), typeof(DisplayAxis), null);

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }

        public Style GridLineStyle
        {
            get { return (Style)GetValue(GridLineStyleProperty); }
            set { SetValue(GridLineStyleProperty, value); }
        }

        public Style AxisLabelStyle
        {
            get { return (Style)GetValue(AxisLabelStyleProperty); }
            set { SetValue(AxisLabelStyleProperty, value); }
        }

        public Style TitleStyle
        {
            get { return (Style)GetValue(TitleStyleProperty); }
            set { SetValue(TitleStyleProperty, value); }
        }

        /// <summary>The length of the axis as laid out.</summary>
        public double ActualLength
        {
            get { return GetLength(new Size(ActualWidth, ActualHeight)); }
        }

        /// <summary>The length along the axis' orientation of the given size.</summary>
        protected double GetLength(Size availableSize)
        {
            return Orientation == AxisOrientation.Y ? availableSize.Height : availableSize.Width;
        }

        /// <summary>
        /// No tick marks are given here, so GetLabelValues gives no labels either, while the
        /// toolkit's numeric axes step through the range by the interval.
        /// </summary>
        protected virtual IEnumerable<IComparable> GetMajorTickMarkValues(Size availableSize)
        {
            return Enumerable.Empty<IComparable>();
        }

        protected virtual IEnumerable<IComparable> GetMinorTickMarkValues(Size availableSize)
        {
            return Enumerable.Empty<IComparable>();
        }

        protected virtual IEnumerable<IComparable> GetLabelValues(Size availableSize)
        {
            return GetMajorTickMarkValues(availableSize);
        }
    }

    /// <summary>An axis of numbers between its minimum and maximum.</summary>
    public abstract class NumericAxis : DisplayAxis
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double?), typeof(NumericAxis), new PropertyMetadata(null, OnLimitChanged));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double?), typeof(NumericAxis), new PropertyMetadata(null, OnLimitChanged));

        private Range<IComparable> actualRange;

        public double? Minimum
        {
            get { return (double?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Maximum
        {
            get { return (double?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>The range shown: from Minimum to Maximum once both are set.</summary>
        public Range<IComparable> ActualRange
        {
            get { return actualRange; }
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var axis = (NumericAxis)d;
            var min = axis.Minimum;
            var max = axis.Maximum;
            // If either limit is unset the range is empty, where the toolkit would widen it to fit
            // the data of the series on the axis.
            axis.actualRange = min.HasValue && max.HasValue && min.Value <= max.Value
                ? new Range<IComparable>(min.Value, max.Value)
                : new Range<IComparable>();
            axis.OnActualRangeChanged(axis.actualRange);
        }

        protected virtual void OnActualRangeChanged(Range<IComparable> range)
        {
            OnInvalidated(new RoutedEventArgs());
        }

        /// <summary>The position of a value on the axis; nothing is plotted here.</summary>
        protected virtual UnitValue GetPlotAreaCoordinate(object value, Range<IComparable> range, double length)
        {
            // Always NaN, where the toolkit maps the value linearly: on a range of 0 to 10 with
            // length 200, the value 5 lands at 100.
            return UnitValue.NaN();
        }

        protected virtual UnitValue GetPlotAreaCoordinate(object value, double length)
        {
            return GetPlotAreaCoordinate(value, ActualRange, length);
        }

        /// <summary>The value at a position on the axis; nothing is plotted here.</summary>
        protected virtual IComparable GetValueAtPosition(UnitValue value)
        {
            // Always null, where the toolkit maps the position back to a value on the range.
            return null;
        }
    }

    /// <summary>A numeric axis with ticks at a regular interval.</summary>
    public class LinearAxis : NumericAxis
    {
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(double?), typeof(LinearAxis), null);

        public static readonly DependencyProperty ActualIntervalProperty =
            DependencyProperty.Register("ActualInterval", typeof(double), typeof(LinearAxis), new PropertyMetadata(double.NaN));

        public double? Interval
        {
            get { return (double?)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        public double ActualInterval
        {
            get { return (double)GetValue(ActualIntervalProperty); }
        }

        /// <summary>The interval set; no ticks are laid out here.</summary>
        protected virtual double CalculateActualInterval(Size availableSize)
        {
            // ActualInterval is never set from this and stays NaN, while the toolkit picks an
            // interval from the range and the available size when Interval is unset.
            return Interval ?? double.NaN;
        }
    }

    /// <summary>A label on an axis.</summary>
    public class AxisLabel : Control
    {
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register("StringFormat", typeof(string), typeof(AxisLabel), null);

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }
    }

    public class NumericAxisLabel : AxisLabel
    {
    }

    /// <summary>A point of a line series.</summary>
    public class LineDataPoint : Control
    {
    }

    /// <summary>
    /// A series of points read from the items of ItemsSource through IndependentValuePath (x)
    /// and DependentValuePath (y), joined by a line through Points.
    /// </summary>
    public class LineSeries : Control, ISeries
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(LineSeries), null);

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(LineSeries), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty DataPointStyleProperty =
            DependencyProperty.Register("DataPointStyle", typeof(Style), typeof(LineSeries), null);

        public static readonly DependencyProperty DependentRangeAxisProperty =
            DependencyProperty.Register("DependentRangeAxis", typeof(Axis), typeof(LineSeries), null);

        public static readonly DependencyProperty IndependentAxisProperty =
            DependencyProperty.Register("IndependentAxis", typeof(Axis), typeof(LineSeries), null);

        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(LineSeries), null);

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Style DataPointStyle
        {
            get { return (Style)GetValue(DataPointStyleProperty); }
            set { SetValue(DataPointStyleProperty, value); }
        }

        public Axis DependentRangeAxis
        {
            get { return (Axis)GetValue(DependentRangeAxisProperty); }
            set { SetValue(DependentRangeAxisProperty, value); }
        }

        public Axis IndependentAxis
        {
            get { return (Axis)GetValue(IndependentAxisProperty); }
            set { SetValue(IndependentAxisProperty, value); }
        }

        public PointCollection Points
        {
            get { return (PointCollection)GetValue(PointsProperty); }
        }

        public string IndependentValuePath { get; set; }

        public string DependentValuePath { get; set; }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (LineSeries)d;
            if (e.OldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= series.OnItemsChanged;
            if (e.NewValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += series.OnItemsChanged;
            series.Refresh();
        }

        /// <summary>
        /// Only changes to the collection reach here: a changed property of an item moves no point,
        /// while the toolkit's bindings follow it.
        /// </summary>
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>Reads the points from the items again.</summary>
        public void Refresh()
        {
            var items = ItemsSource == null ? Enumerable.Empty<object>() : ItemsSource.Cast<object>();
            UpdateShapeFromPoints(items.Select(i => new Point(ReadValue(i, IndependentValuePath), ReadValue(i, DependentValuePath))).ToList());
        }

        /// <summary>
        /// The path is one public property read by reflection, not a binding path, and its value
        /// must convert to double, so a DateTime throws where the toolkit plots dates. A null item,
        /// an unknown property or a null value gives NaN.
        /// </summary>
        private static double ReadValue(object item, string path)
        {
            if (item == null)
                return double.NaN;
            var value = string.IsNullOrEmpty(path) ? item : item.GetType().GetProperty(path)?.GetValue(item, null);
            return value == null ? double.NaN : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Sets the line's points from the series' points.</summary>
        protected virtual void UpdateShapeFromPoints(IEnumerable<Point> points)
        {
            // The points keep the raw data values, where the toolkit fills them with plot-area
            // coordinates from the axes.
            SetValue(PointsProperty, new PointCollection(points));
        }
    }
}
