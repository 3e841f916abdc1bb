/*
 * Two converters map a boolean to a font weight name and back, differing only in the name used for
 * false. BoldConverter uses "Medium" for false and TreeBoldConverter uses "Normal". ConvertBack in
 * both gives true only for "Bold", in any casing.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GraphViewer.Graph
{
    public class BoldConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boolean; null or any other type fails the cast.
            bool val = (bool)value;
            if (val)
                return "Bold";
            else
                return "Medium";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other string, including "Medium" or "Normal", converts back to false; a
            // non-string value fails the cast.
            string val = (string)value;
            if (val.Equals("Bold", StringComparison.InvariantCultureIgnoreCase))
                return true;
            else
                return false;
        }

        #endregion
    }
    public class TreeBoldConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool val = (bool)value;
            if (val)
                return "Bold";
            else
                return "Normal";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string val = (string)value;
            if (val.Equals("Bold", StringComparison.InvariantCultureIgnoreCase))
                return true;
            else
                return false;
        }

        #endregion
    }
}
