/*
 * Multi-binding unit converter that takes the quantity from values[1] rather than a parameter.
 * values[0] is an SI double, and null counts as 0. Convert stores the quantity in convQty, and
 * ConvertBack reuses it, so ConvertBack relies on a prior Convert.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Converters
{
    public class UnitValueMultiCvr : IMultiValueConverter
    {
        private SpecificationQuantity convQty = SpecificationQuantity.Unknown;

        public object Convert ( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            convQty = (SpecificationQuantity)values[1];

	        return UnitConversionFactory.ConvertFromSI (convQty, (double) (values[0] ?? 0d)).ToString (culture);
        }

        public object[] ConvertBack ( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            double newValue;

            newValue = double.TryParse ((string)value, NumberStyles.Float | NumberStyles.AllowThousands, culture, out newValue) ? newValue : 0;
            // Unparseable text yields 0 SI. The quantity slot gets null.
            return new object[] {UnitConversionFactory.ConvertToSI (convQty, newValue) , null};
        }
    }
}
