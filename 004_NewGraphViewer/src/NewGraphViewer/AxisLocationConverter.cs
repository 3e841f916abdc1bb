/*
 * Converts between the AxisPosition string stored in axis view models and the chart's AxisLocation
 * enum, for the axis Location binding.
 */
using System;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;

namespace GraphViewer.Graph
{
    public class AxisLocationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            AxisLocation location = AxisLocation.Auto;

            // Null or non-string input becomes "" and so yields Auto. Matching is case-sensitive,
            // so "left" also yields Auto.
            string locationString = value as string ?? "";

            if (locationString.Equals("Left"))
            {
                location = AxisLocation.Left;
            }
            else if (locationString.Equals("Right"))
            {
                location = AxisLocation.Right;
            }
            else if (locationString.Equals("Top"))
            {
                location = AxisLocation.Top;
            }
            else if (locationString.Equals("Bottom"))
            {
                location = AxisLocation.Bottom;
            }

            return location;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string lReturnString = "";

            // The cast throws if the value is not an AxisLocation; an enum value outside the five
            // listed returns "".
            AxisLocation location = (AxisLocation)value;

            if (location == AxisLocation.Left)
            {
                lReturnString = "Left";
            }
            else if (location == AxisLocation.Right)
            {
                lReturnString = "Right";
            }
            else if (location == AxisLocation.Top)
            {
                lReturnString = "Top";
            }
            else if (location == AxisLocation.Bottom)
            {
                lReturnString = "Bottom";
            }
            else if (location == AxisLocation.Auto)
            {
                lReturnString = "Auto";
            }

            return lReturnString;
        }
    }
}
