/*
 * Returns true when the bound value's ToString text equals the converter parameter string. A
 * non-string parameter counts as empty, and so does a null value, so null with no parameter gives
 * true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ScenarioManager.Infrastructure.Converters
{
    public class ToStringEqualityConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = parameter as string;
            if(!(parameter is string))
	        {
                str = "";
	        }
            string checkItem = value != null ? value.ToString() : null;
            if (checkItem == null)
                checkItem = "";

            // String equality is ordinal and case-sensitive.
            return str == checkItem;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
