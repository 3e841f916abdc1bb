/*
 * Passes a bound value through a multi-binding while reporting it to a change recorder. values[0]
 * is the recorder, values[1] the value and values[2] the element. Convert coerces the value to the
 * target type, hands all three to ViewChangeRecorder.TrackPropertyChanged and returns the result.
 * The recorder and element are kept in fields, so ConvertBack depends on an earlier Convert on the
 * same instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Converters
{
    public class NopRecordChangeMultiCvr : IMultiValueConverter
    {
        private IViewChangeRecorder view;
        private FrameworkElement myEle;

        public object              Convert ( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            view = values[0] as IViewChangeRecorder;
            myEle = values[2] as FrameworkElement;
            object result = getSuitableValue (targetType, values[1]);
            ViewChangeRecorder.TrackPropertyChanged (view, myEle, result);
            return result;
        }

        /// <summary>
        /// If the value already has the target type, it is returned unchanged. A string target gets
        /// ToString, and null stays null. A string "2.5" aimed at double gives 2.5, and "abc" gives
        /// 0. Anything else gives the target's default, such as 0 for int or null for reference
        /// types.
        /// </summary>
        private static object      getSuitableValue ( Type targetType, object v )
        {
            if ( targetType == v?.GetType ()) { return v; }
            if ( targetType == typeof ( string )) { return v?.ToString (); }
            if (targetType == typeof (double) && v is string)
            {
                double result;

                return double.TryParse ((string) v, out result) ? result : 0;
            }

            return targetType.IsValueType? Activator.CreateInstance (targetType) : null;
        }

        public object[]            ConvertBack ( object   value,           Type[] targetTypes, object parameter, CultureInfo culture )
        {
            // The slot order matches Convert's inputs, so the recorder and element are written
            // back unchanged.
            return new object[] {view, getSuitableValue (targetTypes[1], value), myEle };
        }
    }
}
