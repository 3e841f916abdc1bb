using System;
using System.Windows;
using System.Windows.Data;

namespace GraphViewer.Converters {
    /// <summary>
    /// Shows an axis when its ShowAxis flag is set, and collapses it otherwise.
    /// </summary>
    public class AxisShowConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return value is bool show && show ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return value is Visibility visibility && visibility == Visibility.Visible;
        }
    }
}
