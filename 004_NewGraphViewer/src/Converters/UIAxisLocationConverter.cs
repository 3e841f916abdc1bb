/*
 * Converts between the axis position names Left, Right, Top and Bottom and the strings that gls
 * returns for the matching Axis_ resource names, working the same way in either direction for WPF
 * binding. Convert and ConvertBack share one static lookup, built on first use, that maps each
 * name to its string and that string back to the name. Null, empty or unknown values give an empty
 * string.
 */
using StringResources;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace GraphViewer.Converters {
    public class UIAxisLocationConverter : IValueConverter {
        private static Dictionary<string, string> locDefLookup;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return convertEitherWay(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return convertEitherWay(value);
        }

        private static String convertEitherWay(object value) {
            setupDict();
            string place = value as string;
            if (String.IsNullOrEmpty(place) || !locDefLookup.ContainsKey(place))
                return "";
            return locDefLookup[place];
        }

        private static void setupDict() {
            // The lookup is filled only once; after that, every conversion reuses the same
            // dictionary.
            if (locDefLookup == null) {
                locDefLookup = new Dictionary<string, string>();
                addToLocDefLookup("Left", "Axis_Left".gls());
                addToLocDefLookup("Right", "Axis_Right".gls());
                addToLocDefLookup("Top", "Axis_Top".gls());
                addToLocDefLookup("Bottom", "Axis_Bottom".gls());
            }
        }

        private static void addToLocDefLookup(string key, string value) {
            locDefLookup.Add(key, value);
            // When a resource string equals its own name, the reverse entry is skipped, since
            // adding the same key twice would throw.
            if (key != value)
                locDefLookup.Add(value, key);
        }
    }
}
