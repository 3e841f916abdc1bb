/*
 * Copies SI BindablePoints into a new ObservableCollection in display units. X is always converted
 * as Time and Y as the quantity in values[1]. A values[0] that is not an
 * IEnumerable<BindablePoint>, such as null, gives an empty collection. New point objects are
 * created, so edits to the copy never reach the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Converters
{
    public class PointUnitMultiCvr : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var xyPoints    = values[0] as IEnumerable<BindablePoint>;
            // values[1] must be a boxed SpecificationQuantity. This cast runs before the null
            // check on the points.
            var convQty     = (SpecificationQuantity)values[1];
            return xyPoints != null
                       ? new ObservableCollection<BindablePoint>(
                             from pp in xyPoints
                             select
                                 new BindablePoint(UnitConversionFactory.ConvertFromSI(SpecificationQuantity.Time, pp.X),
                                                   UnitConversionFactory.ConvertFromSI(convQty, pp.Y)))
                       : new ObservableCollection<BindablePoint>();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
