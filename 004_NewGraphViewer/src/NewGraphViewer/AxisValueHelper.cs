/*
 * Static numeric helpers for the axis code: stripping floating-point noise, converting to double,
 * turning ranges into double ranges, and comparing values that may be null.
 */
using System;
using System.Globalization;
using System.Windows.Controls.DataVisualization;

namespace GraphViewer.Axis
{
    internal static class ValueHelper
    {
        internal static double RemoveNoiseFromDoubleMath(double value)
        {
            // Zero is tested first because Log10(0) is negative infinity. Between about 1e-27 and
            // 1e27 the value round-trips through decimal, which rounds to 15 significant digits;
            // for example, 0.30000000000000004 comes back as 0.3. Outside that range decimal
            // cannot hold the value, so it round-trips through invariant text instead.
            if (value == 0 || Math.Abs(Math.Log10(Math.Abs(value))) < 27)
            {
                return (double)(decimal)value;
            }
            else
            {
                return double.Parse(value.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
        }

        public static double ToDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public static Range<double> ToDoubleRange(this Range<IComparable> range)
        {
            if (!range.HasData)
            {
                return new Range<double>();
            }
            // An empty range gives a Range with no data. These are unboxing casts, so they throw
            // if the bounds are not boxed doubles.
            return new Range<double>((double)range.Minimum, (double)range.Maximum);
        }

        public static int Compare(IComparable left, IComparable right)
        {
            // Nulls sort first: two nulls are equal, and a lone null is the smaller value.
            if (left == null && right == null)
            {
                return 0;
            }

            if (left == null && right != null)
            {
                return -1;
            }
            if (left != null && right == null)
            {
                return 1;
            }

            return left.CompareTo(right);
        }

        /// <summary>
        /// Degrees-to-radians factor; 180 times Radian gives π.
        /// </summary>
        public const double Radian = Math.PI / 180.0;
    }
}
