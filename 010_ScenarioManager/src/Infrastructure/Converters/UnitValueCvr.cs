/*
 * Shows an SI double in the unit of the quantity named by the converter parameter, and converts
 * edited text back to SI. The parameter is parsed into convQty on every call. Values that
 * Utils.IsUnset reports display as "Unset". Empty or "Unset" text goes back as double.MinValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Converters
{
    public class UnitValueCvr : IValueConverter
    {
        private SpecificationQuantity convQty = SpecificationQuantity.Unknown;

        private void getConversionQty(object par)
        {
            // Enum.TryParse is case-sensitive here. On failure the field is explicitly reset to
            // Unknown, whatever Unknown's numeric value is.
            if (!Enum.TryParse (par as string, out convQty)) {
                convQty = SpecificationQuantity.Unknown;
            }

        }

        public object Convert ( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if (value == null || Utils.Utils.IsUnset ((double) value)) {
                return "Unset";
            }
            getConversionQty (parameter);
	        return value == null ? 0 : UnitConversionFactory.ConvertFromSI (convQty, (double) value);
        }

        public object ConvertBack ( object value, Type targetTypes, object parameter, CultureInfo culture )
        {
            if (String.IsNullOrEmpty ((string) value) || (string) value == "Unset") {
                return double.MinValue;
            }
            getConversionQty (parameter);
            double    newValue;

            // Parsing uses the binding culture with thousands separators, so "1,234.5" under en-US
            // gives 1234.5. Unparseable text becomes 0, not the unset marker, before conversion to
            // SI.
            newValue = double.TryParse ( (string) value, NumberStyles.Float | NumberStyles.AllowThousands, culture, out newValue ) ? newValue : 0;
			return UnitConversionFactory.ConvertToSI (convQty, newValue);
        }
    }
}
