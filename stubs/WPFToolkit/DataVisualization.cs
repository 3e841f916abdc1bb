// Stand-in for the WPF Toolkit's System.Windows.Controls.DataVisualization types (range and plot units).
// A plain replacement holding only the members the suite calls; it is not the toolkit.
using System;

namespace System.Windows.Controls.DataVisualization
{
    /// <summary>A range of comparable values; the default value has no data.</summary>
    public struct Range<T> where T : IComparable
    {
        private readonly bool hasData;
        private readonly T minimum;
        private readonly T maximum;

        public Range(T minimum, T maximum)
        {
            if (minimum == null || maximum == null || minimum.CompareTo(maximum) > 0)
                throw new ArgumentException("The minimum must not be greater than the maximum.");
            this.minimum = minimum;
            this.maximum = maximum;
            hasData = true;
        }

        public bool HasData { get { return hasData; } }

        public T Minimum
        {
            get
            {
                if (!hasData) throw new InvalidOperationException("The range has no data.");
                return minimum;
            }
        }

        public T Maximum
        {
            get
            {
                if (!hasData) throw new InvalidOperationException("The range has no data.");
                return maximum;
            }
        }
    }

    public enum Unit
    {
        Pixels
    }

    /// <summary>A value with its unit on the plot area.</summary>
    public struct UnitValue
    {
        public UnitValue(double value, Unit unit) : this()
        {
            Value = value;
            Unit = unit;
        }

        public double Value { get; private set; }

        public Unit Unit { get; private set; }

        public static UnitValue NaN()
        {
            return new UnitValue(double.NaN, Unit.Pixels);
        }
    }

    /// <summary>The title of a chart or an axis.</summary>
    public class Title : ContentControl
    {
    }
}

namespace Microsoft.Windows.Controls
{
    /// <summary>Arguments of a data grid's AutoGeneratingColumn event, as the toolkit's DataGrid raises it.</summary>
    public class DataGridAutoGeneratingColumnEventArgs : System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs
    {
        public DataGridAutoGeneratingColumnEventArgs(string propertyName, Type propertyType, System.Windows.Controls.DataGridColumn column)
            : base(propertyName, propertyType, column)
        {
        }
    }
}
