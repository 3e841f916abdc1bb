/*
 * Shows a double as text and parses text back, using double.MinValue to mean no value. Null or
 * MinValue displays as an empty string. Text that fails to parse, including empty text, returns
 * MinValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Converters
{
    public class StringToDoubleCvr : IValueConverter
    {
        private string oldValue;
        public object Convert ( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return oldValue = value == null || (double) value == double.MinValue? "": value != null? value.ToString () : null;
        }

        public object ConvertBack ( object value, Type targetType, object parameter, CultureInfo culture )
        {
            double    newValue;

            return double.TryParse ( (string) value, out newValue )? newValue : double.MinValue;
        }
    }
}
