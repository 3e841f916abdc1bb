/*
 * Ignores the bound value and builds a property prefix from the converter parameter. The parameter
 * has the form "Function!Name" and is handed to DataMgrTransSpec.GetPropPrefix. Converting back is
 * not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Models;

namespace ScenarioManager.Infrastructure.Converters {
    public class TransProfileParamDescriptionConverter : IValueConverter {
        public object Convert ( object value, Type targetType, object parameter, CultureInfo culture ) {
            // For example, "SineWave!Amp" splits into "SineWave" and "Amp". Any later '!' stays in
            // the second part. A parameter without '!' gives one part, so rest[1] throws. A first
            // part that is not a SpecProfileTimeFunction name makes Enum.Parse throw.
            string[]    rest = (parameter as string ?? "Constant!Value1").Split (new[] {'!'}, 2);
            return DataMgrTransSpec.GetPropPrefix ( (SpecProfileTimeFunction) Enum.Parse ( typeof (SpecProfileTimeFunction), rest[0]), rest[1]);
        }

        public object ConvertBack ( object value, Type targetTypes, object parameter, CultureInfo culture ) {
            throw new NotImplementedException ();
        }
    }
}
