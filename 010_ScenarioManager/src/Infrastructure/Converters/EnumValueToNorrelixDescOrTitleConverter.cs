/*
 * Turns an enum value into display text by calling GetNorrelixDescriptionOrTitle. The converter
 * parameter is passed through when it is a bool, and null is passed otherwise. Converting back is
 * not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Converters
{
    public class EnumValueToNorrelixDescOrTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an Enum makes this cast throw.
            return ((Enum)value).GetNorrelixDescriptionOrTitle(parameter as bool?);
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
