/*
 * Converts a WPF FontFamily to its name string and builds a new FontFamily from a string on the
 * way back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace GraphViewer.Graph
{
    //System.Windows.Media.FontFamily to string and back
    public class FontFamilyConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null family falls back to the Windows Forms default system font's family, which is
            // returned as a System.Drawing.FontFamily object rather than a string.
            var fontfam = (FontFamily)value;
            if (fontfam != null)
                return fontfam.ToString();
            else
                return System.Drawing.SystemFonts.DefaultFont.FontFamily;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new FontFamily((string)value);
        }

        #endregion
    }
}
