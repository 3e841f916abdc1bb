/*
 * Describes one chart axis and works out a readable range for it. Start, End and Interval are WPF
 * dependency properties: coerce callbacks keep End above Start and validation rejects non-positive
 * intervals, while the other properties raise PropertyChanged themselves. Callers register each
 * series' maximum and minimum with AddMaxMin and drop them with RemoveMaxMin. Each change
 * recomputes a padded range snapped to a rounded interval and writes it back through
 * setStartEndInterval.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace ResultReader.DTO
{
    public class AxisDTO : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Coercion runs when Start is set: a value at or above End pushes End to Start + 0.01,
        /// e.g. Start 5 with End 3 sets End to 5.01.
        /// </summary>
        public static readonly DependencyProperty StartProperty =
    DependencyProperty.Register("Start", typeof(double), typeof(AxisDTO),
        new PropertyMetadata(0.0, null, startCoerceCallback));

        public static readonly DependencyProperty EndProperty =
            DependencyProperty.Register("End", typeof(double), typeof(AxisDTO),
        new PropertyMetadata(0.0, null, endCoerceCallback)
                );
        /// <summary>
        /// Validation rejects zero, negative and NaN intervals, so SetValue throws
        /// ArgumentException for them.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(double), typeof(AxisDTO),
        new PropertyMetadata(1.0),
        IntervalValidateCallback);


        private static object startCoerceCallback(DependencyObject obj, object o)
        {
            AxisDTO axis = obj as AxisDTO;
            var startValue = (double)o;
            if (startValue >= axis.End)
            {
                axis.End = startValue + 0.01;
            }
            return startValue;

        }

        /// <summary>
        /// Mirror of the Start rule: an End at or below Start pulls Start down to End - 0.01.
        /// </summary>
        private static object endCoerceCallback(DependencyObject obj, object o)
        {
            AxisDTO axis = obj as AxisDTO;
            double endValue = (double)o;
            if (endValue <= axis.Start)
            {
                axis.Start = endValue - 0.01;
            }
            return endValue;

        }
        private static bool IntervalValidateCallback(object value)
        {
            return (double)value > 0;
        }

        public string key { get; set; }

        public double Start
        {
            get { return (double)GetValue(StartProperty); }
            set { SetValue(StartProperty, value); }
        }

        public double End
        {
            get { return (double)GetValue(EndProperty); }
            set { SetValue(EndProperty, value); }
        }

        public double Interval
        {
            get { return (double)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }


        public string AxisPosition
        {
            get { return mAxisPosition; }
            set
            {
                mAxisPosition = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AxisPosition"));
            }
        }

        public string AxisTitle
        {
            get { return mAxisTitle; }
            set
            {
                mAxisTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AxisTitle"));
            }
        }

        private int minorTickFrequency;
        public int MinorTickFrequency
        {
            get { return minorTickFrequency; }
            set
            {
                minorTickFrequency = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MinorTickFrequency"));
            }
        }

        private int places;
        public int Places
        {
            get { return places; }
            set
            {
                places = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Places"));
            }
        }

        private string mAxisPosition;


        /// <summary>
        /// Flat list of the max and min values of every registered series; duplicates are kept, so
        /// two series with the same bounds can be removed one at a time.
        /// </summary>
        List<double> mMaxMinList = new List<double>();
        private string mAxisTitle;

        /// <summary>
        /// MinorTickFrequency 5 means each major interval is built from five rounded minor steps.
        /// </summary>
        public AxisDTO()
        {
            Places = 0;
            MinorTickFrequency = 5;
        }

        public event PropertyChangedEventHandler PropertyChanged;


        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }


        public void AddMaxMin(double aMaxValue, double aMinValue)
        {
            mMaxMinList.Add(aMaxValue);
            mMaxMinList.Add(aMinValue);
            calculateMaxMinInterval();
        }

        public void RemoveMaxMin(double aMaxValue, double aMinValue)
        {
            // List.Remove drops only the first equal value and does nothing if the value is
            // absent.
            mMaxMinList.Remove(aMaxValue);
            mMaxMinList.Remove(aMinValue);
            // Max and Min throw on an empty list, so with no values left the axis keeps its last
            // range.
            if(mMaxMinList.Count > 0 )
            {
                calculateMaxMinInterval();
            }
        }

        /// <summary>
        /// Example: values 10 and 0 give range 10, padding 0.5, raw span -0.5 to 10.5 and interval
        /// 1.1. Places is 0, so the interval rounds to 1; 1 / 5 = 0.2 stays 0.2 and times 5 gives
        /// 1. Start becomes floor(-0.5) = -1 and End floor(10.5) + 1 = 11.
        /// </summary>
        private void calculateMaxMinInterval()
        {
            double max = mMaxMinList.Max();
            double min = mMaxMinList.Min();

            double interval = 0;

            double range = max - min;
            double end = 0;
            double start = 0;
            if (range != 0)
            {
                double extra = range * 0.05;

                end = max + extra;
                start = min - extra;

                interval = (end - start) / 10;
            }
            else
            {
                // When every value is zero a fixed span of -1 to 1 is used; equal non-zero values
                // are padded by 5 % of their size, e.g. 50 gives 47.5 to 52.5.
                if (max == 0 && min == 0)
                {
                    end = 1;
                    start = -1;
                    interval = 0.2;
                }
                else
                {    
                    double extra = Math.Abs(max * 0.05);

                    end = max + extra;
                    start = min - extra;

                    interval = (end - start) / 10;
                }
            }

            // Places is the number of decimals needed to show the interval, 0 for intervals of 1
            // or more.
            Places = roundingNum(interval);

            interval = safeRound(interval, Places);
            // Rounds one minor step, to its first significant decimal when below 1 or to a whole
            // number otherwise, then multiplies back, so the major interval splits into
            // MinorTickFrequency even steps.
            interval = safeRound(interval / MinorTickFrequency, null) * (MinorTickFrequency);

            // Start is snapped down to a multiple of the interval; End is snapped down and then
            // raised by one interval, so it lands above the padded maximum.
            start = Math.Floor(start / interval) * interval;
            end = Math.Floor(end / interval) * interval;
            end = end + interval;
            setStartEndInterval(start,end,interval);
            
            
        }

        /// <summary>
        /// Zero returns early because roundingNum would take the logarithm of 0.
        /// </summary>
        static double safeRound(double d, int? places)
        {
            if (d == 0)
            {
                return 0;
            }
            else
            {
                if (!places.HasValue)
                {
                    places = roundingNum(d);
                }

                if (places < 0)
                {
                    places *= -1;
                }

                // Math.Round accepts at most 15 digits, so larger place counts are handled by
                // scaling, rounding to an integer and scaling back.
                if (places < 16)
                {
                    return Math.Round(d, places.Value, MidpointRounding.AwayFromZero);
                }

                double mult = Math.Abs(d) < 1 ? Math.Pow(10, places.Value) : Math.Pow(10, -1 * places.Value);

                return Math.Round(d * mult, 0, MidpointRounding.AwayFromZero) / mult;
            }
        }

        /// <summary>
        /// Counts decimals up to the first significant digit of values below 1: 0.03 has log10
        /// about -1.52, floor -2, giving 2; values of 1 or more give 0.
        /// </summary>
        private static int roundingNum(double aDouble)
        {
            double exponent = Math.Floor(Math.Log(aDouble, 10));

            if (exponent < 0)
            {
                exponent *= -1;
            }
            else
            {
                exponent = 0;
            }

            return (int)exponent;
        }


        /// <summary>
        /// The order of assignment keeps the bound set first from crossing the other's current
        /// value, so the coerce callbacks normally leave it alone: when the new End is below the
        /// current Start, Start is lowered first; otherwise End is moved first.
        /// </summary>
        private void setStartEndInterval(double start, double end, double interval)
        {
            Interval = interval;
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
        }
    }
}
