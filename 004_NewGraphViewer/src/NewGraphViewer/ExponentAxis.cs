/*
 * A charting NumericAxis that places values along its length by a power curve. The offset from the
 * range minimum is raised to Exponent and scaled so the maximum lands at the axis end, and
 * GetValueAtPosition applies the inverse. Major ticks and labels come from one generator that
 * steps a rounded interval from an aligned start, while minor ticks split each major step into
 * MinorTickFrequency parts. OnActualRangeChanged caches the range as doubles for these
 * calculations, and changing Exponent invalidates the axis.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Shapes;
using GraphViewer.Axis;

namespace GraphViewer.Graph
{
    [StyleTypedProperty(Property = "GridLineStyle", StyleTargetType = typeof(Line))]
    [StyleTypedProperty(Property = "MajorTickMarkStyle", StyleTargetType = typeof(Line))]
    [StyleTypedProperty(Property = "MinorTickMarkStyle", StyleTargetType = typeof(Line))]
    [StyleTypedProperty(Property = "AxisLabelStyle", StyleTargetType = typeof(NumericAxisLabel))]
    [StyleTypedProperty(Property = "TitleStyle", StyleTargetType = typeof(Title))]
    [TemplatePart(Name = "AxisGrid", Type = typeof(Grid))]
    [TemplatePart(Name = "AxisTitle", Type = typeof(Title))]
    public class ExponentAxis : NumericAxis
    {
        /// <summary>
        /// Defaults to 0.95, giving a slightly non-linear spacing; an Exponent of 1 gives a linear
        /// axis.
        /// </summary>
        public static readonly DependencyProperty ExponentProperty =
            DependencyProperty.Register(
                "Exponent", typeof(double), typeof(ExponentAxis),
                new PropertyMetadata(0.95, OnExponentChanged));

        private static void OnExponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ExponentAxis).OnExponentChanged();
        }

        /// <summary>
        /// Gets or sets a value that specifies the ratio of the distance between major axis values to the distance between major axis ticks.
        /// Value of  1 means major ticks are distributed equally.
        /// </summary>
        public double Exponent
        {
            get { return (double)GetValue(ExponentProperty); }
            set { SetValue(ExponentProperty, value); }
        }

        private void OnExponentChanged()
        {
            OnInvalidated(new RoutedEventArgs());
        }

        protected override UnitValue GetPlotAreaCoordinate(object value, Range<IComparable> range, double length)
        {
            return GetPlotAreaCoordinate(value, ValueHelper.ToDoubleRange(range), length, Exponent);
        }

        /// <summary>
        /// For example, with range 0..100, length 101 and exponent 0.5, the value 25 gives 25^0.5 =
        /// 5 and 100^0.5 = 10, so it maps to 5 × 100 / 10 = 50 pixels. Values below the minimum
        /// give NaN with a fractional exponent.
        /// </summary>
        private static UnitValue GetPlotAreaCoordinate(object value, Range<double> currentRange, double length, double exponent)
        {
            if (currentRange.HasData)
            {
                var valueDouble = Math.Pow(ValueHelper.ToDouble(value) - currentRange.Minimum, exponent);
                var plotLength = Math.Max(length - 1, 0);
                var currentRangeDelta = currentRange.Maximum - currentRange.Minimum;
                currentRangeDelta = Math.Pow(currentRangeDelta, exponent);
                return new UnitValue(valueDouble * (plotLength / currentRangeDelta), Unit.Pixels);
            }
            else
            {
                return UnitValue.NaN();
            }
        }

        protected override IComparable GetValueAtPosition(UnitValue value)
        {
            // Inverts the mapping: 50 pixels gives 50 × 10 / 100 = 5, then 5^(1/0.5) = 25, plus
            // the minimum. With no data or zero length the result is null, and non-pixel units
            // throw.
            if (ActualRange.HasData && ActualLength != 0)
            {
                // convert back to the [min, max] value range
                if (value.Unit == Unit.Pixels)
                {
                    var pixels = value.Value;

                    var difference = Math.Pow(ActualDoubleRange.Maximum - ActualDoubleRange.Minimum, Exponent);

                    var proportionalPosition = pixels * (difference / Math.Max(ActualLength - 1, 0));
                    return Math.Pow(proportionalPosition, 1 / Exponent) + ActualDoubleRange.Minimum;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }

            return null;
        }

        protected override System.Collections.Generic.IEnumerable<IComparable> GetMajorTickMarkValues(Size availableSize)
        {
            // these are Y-coordinates where the major tick can go.. wherever the interval falls
            return GetMajorValues(availableSize).Cast<IComparable>();
        }

        /// <summary>
        /// Labels use exactly the same values as the major ticks.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<IComparable> GetLabelValues(Size availableSize)
        {
            return GetMajorValues(availableSize).Cast<IComparable>();
        }

        protected override void OnActualRangeChanged(Range<IComparable> range)
        {
            // Refreshed before the base handler runs; the tick generators, the interval
            // calculation and GetValueAtPosition all read this cached range.
            ActualDoubleRange = ValueHelper.ToDoubleRange(range);
            base.OnActualRangeChanged(range);
        }

        private System.Collections.Generic.IEnumerable<double> GetMajorValues(Size availableSize)
        {
            // With no data, a zero-width range or a zero length there are no ticks, which also
            // keeps the interval calculation away from an empty range.
            if (!ActualRange.HasData || ActualRange.Maximum.CompareTo(ActualRange.Minimum) == 0 || GetLength(availableSize) == 0)
            {
                yield break;
            }

            // Stores the interval as a side effect, and the minor tick generator recomputes and
            // stores it the same way.
            ActualInterval = CalculateActualInterval(availableSize);

            var startValue = AlignToInterval(ActualDoubleRange.Minimum, ActualInterval);

            // if this value falls below the minimum, then add the interval to be inside the legal range.
            if (startValue < ActualDoubleRange.Minimum)
            {
                // For example, a minimum of 3 with interval 2 aligns to 2, which is below the
                // range, so it is recomputed from 5 and becomes 4.
                startValue = AlignToInterval(ActualDoubleRange.Minimum + ActualInterval, ActualInterval);
            }

            var nextValue = startValue;
            var counter = 1;

            while (nextValue <= ActualDoubleRange.Maximum)
            {
                yield return nextValue;
                // Each value is computed from the start plus a multiple of the interval, so
                // rounding error does not build up from step to step.
                nextValue = startValue + (counter * ActualInterval);
                counter++;
            }
        }

        protected Range<double> ActualDoubleRange { get; private set; }

        /// <summary>
        /// A plain CLR property rather than a dependency property, so changing it does not
        /// invalidate the axis.
        /// </summary>
        private int minorTickFrequency = 5;
        public int MinorTickFrequency
        {
            get { return minorTickFrequency; }
            set { minorTickFrequency = value; }
        }

        protected override System.Collections.Generic.IEnumerable<System.IComparable> GetMinorTickMarkValues(Size availableSize)
        {
            return GetMinorValues(availableSize).Cast<IComparable>();
        }

        private System.Collections.Generic.IEnumerable<double> GetMinorValues(Size availableSize)
        {
            if (!ActualRange.HasData || ActualRange.Maximum.CompareTo(ActualRange.Minimum) == 0 || GetLength(availableSize) == 0)
            {
                yield break;
            }

            var typedActualRange = ValueHelper.ToDoubleRange(ActualRange);

            var interval = CalculateActualInterval(availableSize);
            ActualInterval = interval;

            // Unlike the major ticks, the start is not moved inside the range; the bounds check
            // below drops minor values outside the open range instead.
            var startValue = AlignToInterval(typedActualRange.Minimum, ActualInterval);

            var minorTickValue = interval / MinorTickFrequency;

            var nextValue = startValue;
            var currentValue = startValue;

            var counter = 1;
            while (nextValue <= typedActualRange.Maximum)
            {
                // Yields MinorTickFrequency minus one values between consecutive major values; for
                // example, interval 10 and frequency 5 from 0 give 2, 4, 6 and 8.
                for (int i = 1; i < MinorTickFrequency; i++)
                {
                    if (currentValue + minorTickValue < typedActualRange.Maximum && currentValue + minorTickValue > typedActualRange.Minimum)
                    {
                        yield return (currentValue + minorTickValue);
                    }
                    currentValue = nextValue + i * minorTickValue;
                }

                nextValue = startValue + (counter * ActualInterval);
                currentValue = nextValue;

                counter++;
            }
        }

        public double ActualInterval { get; set; }

        protected virtual double CalculateActualInterval(Size availableSize)
        {
            // The desired number of steps is length × 8 / 200 on a Y axis, and 0.8 times that on
            // an X axis, but never below 1. For example, a 500-pixel Y axis wants 20 steps.
            var axisDesiredLengthToActualLengthRatio = (this.Orientation == AxisOrientation.X ? /* estimateFactor */0.8 : 1) * /* estimateFactor */ 8;
            var desiredIntervalCount = Math.Max(GetLength(availableSize) * axisDesiredLengthToActualLengthRatio / 200, 1);
            var actualIntervalRange = ActualDoubleRange.Maximum - ActualDoubleRange.Minimum;
            var rawInterval = actualIntervalRange / desiredIntervalCount;

            // Candidates are 10, 5, 2 and 1 times this power of ten, tried largest first. The loop
            // keeps the last candidate whose step count fits within the desired count. For
            // example, a range of 100 over 20 desired steps gives a raw step of 5 and a power of
            // ten of 1. The candidate 10 gives 10 steps and 5 gives 20, both of which fit, but 2
            // gives 50 and stops the loop, so the result is 5.
            var exponent = Math.Pow(10, Math.Floor(Math.Log10(rawInterval)));

            var potentialIntervals = new[] { 10, 5, 2, 1 };

            foreach (var extra in potentialIntervals)
            {
                var temp = exponent * extra;
                if (desiredIntervalCount >= (actualIntervalRange / temp))
                {
                    rawInterval = temp;
                }
                else
                {
                    break;
                }
            }

            return rawInterval;
        }

        private static double AlignToInterval(double value, double interval)
        {
            // Rounds the value down to a multiple of the interval, e.g. 3 with interval 2 gives 2.
            return ValueHelper.RemoveNoiseFromDoubleMath(ValueHelper.RemoveNoiseFromDoubleMath(Math.Floor(value / interval)) * interval);
        }

        protected override UnitValue GetPlotAreaCoordinate(object value, double length)
        {
            // Only the range-taking overload above is supported.
            throw new NotSupportedException();
        }
    }
}
