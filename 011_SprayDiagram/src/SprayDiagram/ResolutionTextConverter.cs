/*
 * Shows a bitmap size as text such as "400 x 200"; converting back ignores the text and yields a 0
 * x 0 size.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;

namespace SprayDiagram
{
    class ResolutionTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Size v = (Size)value;
            return string.Format("{0} x {1}", v.Width, v.Height);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new Size(0, 0);
        }
    }
}
