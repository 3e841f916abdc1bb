/*
 * Converts between the integer settings and their text boxes: negative integers show as empty
 * text, and text that is null or not an integer converts back to -1.
 */
using System;
using System.Windows.Data;

namespace Ralroro.ManageAutoBackups
{
    public class StringToIntCvt : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = (int) (value ?? 0);
            return val < 0 ? "" : val.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!int.TryParse(((string) value) ?? "-1", out var result)) result = -1;
            return result;
        }
    }
}
