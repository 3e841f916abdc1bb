using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;

namespace GraphViewer.Axis
{
    /// <summary>
    /// A linear axis that also yields minor ticks. It draws MinorTickFrequency subdivisions per
    /// major interval, so the default of 5 puts 4 minor ticks between majors.
    /// </summary>
    public class LinearAxisMinorTicks : LinearAxis
    {
        public LinearAxisMinorTicks():base()
        {
        }
        /// <summary>
        /// Identifies the MinorTickFrequency dependency property.
        /// </summary>
        public static readonly DependencyProperty MinorTickFrequencyProperty =
            DependencyProperty.Register("MinorTickFrequency", typeof(int),
            typeof(LinearAxisMinorTicks), new PropertyMetadata(5, OnMinorTickIntervalFrequencyChanged));

        private static void OnMinorTickIntervalFrequencyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LinearAxisMinorTicks)d).OnMinorTickIntervalFrequencyChanged();
        }

        /// <summary>
        /// Forces the axis to lay out again so the new tick count shows.
        /// </summary>
        private void OnMinorTickIntervalFrequencyChanged()
        {
            OnInvalidated(new RoutedEventArgs());
        }

        public int MinorTickFrequency
        {
            get
            {
                return (int)GetValue(MinorTickFrequencyProperty);
            }
            set
            {
                SetValue(MinorTickFrequencyProperty, value);
            }
        }

        /// <summary>
        /// Returns the minor tick mark values of the axis.
        /// </summary>
        /// <param name="availableSize">
        /// The size available for the axis.
        /// </param>
        /// <returns>
        /// An enumerable value collection of minor values within the axis
        /// range.
        /// </returns>
        protected override IEnumerable<System.IComparable> GetMinorTickMarkValues(Size availableSize)
        {
            return GetMinorValues(availableSize).Cast<System.IComparable>();
        }

        /// <summary>
        /// Returns an enumerable collection of minor values within the
        /// axis range.
        /// </summary>
        /// <param name="availableSize">
        /// The size available for the axis.
        /// </param>
        /// <returns>
        /// An enumerable double collection of minor values within the axis
        /// range.
        /// </returns>
        private IEnumerable<double> GetMinorValues(Size availableSize)
        {
            // Yields nothing for an empty range, a zero-width range or a zero axis length.
            if (!ActualRange.HasData || ValueHelper.Compare(ActualRange.Minimum, ActualRange.Maximum) == 0 || GetLength(availableSize) == 0)
            {
                yield break;
            }

            Range<double> actualRange = ValueHelper.ToDoubleRange(ActualRange);

            // Written back so that the ActualInterval read below equals this interval.
            double interval = CalculateActualInterval(availableSize);
            SetValue(ActualIntervalProperty, interval);

            double alignedMin = AlignToInterval(actualRange.Minimum, ActualInterval);
            // For example, an interval of 10 and a frequency of 5 give a step of 2, with minor
            // ticks at 2, 4, 6 and 8 between 0 and 10. A frequency of 1 or less yields no minor
            // ticks.
            double minorInterval = interval / MinorTickFrequency;

            double majorValue = alignedMin;
            double value = alignedMin;

            // Starts at the aligned minimum, which may lie below the range, so the partial first
            // interval is covered. The tests are strict, so no minor tick sits on either end of
            // the range.
            for (int iMajor = 1; majorValue <= actualRange.Maximum; iMajor++)
            {
                for (int iMinor = 1; iMinor < MinorTickFrequency; iMinor++)
                {
                    if (value + minorInterval < actualRange.Maximum && value + minorInterval > actualRange.Minimum)
                    {
                        yield return value + minorInterval;
                    }
                    value = majorValue + iMinor * minorInterval;
                }
                majorValue = alignedMin + iMajor * ActualInterval;
                value = majorValue;
            }
        }

        /// <summary>
        /// Adjust the value to align with the chart Interval.
        /// </summary>
        /// <param name="value">The value to adjust.</param>
        /// <param name="interval">The current display interval on the chart.
        /// </param>
        /// <returns>
        /// The given value adjusted to align with the display interval.
        /// </returns>
        private static double AlignToInterval(double value, double interval)
        {
            return ValueHelper.RemoveNoiseFromDoubleMath(ValueHelper
            .RemoveNoiseFromDoubleMath(System.Math.Floor(value / interval)) * interval);
        }

    }

   
}
