/*
 * Maps a bool to a WPF Visibility for bindings. True shows the element. False or null collapses
 * it, unless the converter parameter is true, in which case the element is hidden and keeps its
 * layout space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ScenarioManager.Infrastructure.Converters
{
    public class NorrelixBoolToVisibilityCvr : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((value == null) || !((bool)value))
            {
                return ((parameter == null) || !((bool)parameter)) ? Visibility.Collapsed : Visibility.Hidden;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // Only Visible converts back to true; Hidden and Collapsed both give false.
            return (value != null) && ((Visibility)value == Visibility.Visible);
        }
    }
}
