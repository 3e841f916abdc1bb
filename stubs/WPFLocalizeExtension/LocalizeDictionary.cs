// Stand-in for the WPFLocalizeExtension package (not served here): only the members the suite calls.
// LocalizeDictionary holds the culture that every look-up uses.
using System.Globalization;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;
    }
}
