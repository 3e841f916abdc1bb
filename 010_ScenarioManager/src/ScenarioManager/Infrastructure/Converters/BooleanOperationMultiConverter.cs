/*
 * Combines several bool bindings into one bool. The converter parameter names the operation (and,
 * nand, or, nor, xor, xnor) and is matched case-insensitively. A missing or unknown name falls
 * back to "and". If any bound value is not a bool, such as DependencyProperty.UnsetValue, the
 * result is false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ScenarioManager.Infrastructure.Converters
{
    public class BooleanOperationMultiConverter : IMultiValueConverter {
        private const string defaultOp = "and";

        private readonly Dictionary<string, Func<List<bool>, bool>> actions =
            new Dictionary<string, Func<List<bool>, bool>> {
                {"and", bs => bs.All (v => v)},
                {"nand", bs => !bs.All (v => v)},
                {"or", bs => bs.Any (v => v)},
                {"nor", bs => !bs.Any (v => v)},
                {"xor", bs => !bs.All (v => v) && !bs.All (v => !v)},
                {"xnor", bs => bs.All (v => v) || bs.All (v => !v)}
            };

        #region IMultiValueConverter Members

        public object Convert (object[] values, Type targetType, object parameter, CultureInfo culture) {
            // An empty values array passes this check, so "and" yields true and "or" yields false.
            if ( values == null || values.Any (v => !(v is bool)) ) { return false; }
            List<bool> bools = values.Select (b => (bool) b).ToList ();
            string op = (parameter as string ?? defaultOp).ToLowerInvariant ();
            op = actions.ContainsKey (op) ? op : defaultOp;
            return actions[op].Invoke (bools);
        }

        public object[] ConvertBack (object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException ();
        }

        #endregion
    }
}
