using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// This interface describes the contract we have with any our quantity type wrappers
    /// e.g. LengthType and TemperatureType.
    /// Any wrapper implmeting this interface should also expose 
    /// 1) all the methods described in this interface 
    /// 2) have a no-arg constructor
    /// 3) A DataTable should be filled with the available units for that qunatity type. This will be exposed in the ObservableCollection "AvailableUnits".
    /// </summary>
    public interface IQuantityType
    {
        #region Properties

        string Name { get; set; }
        /// <summary>
        /// This is an ObservableCollection, so bound lists see units as they are added or removed.
        /// </summary>
        ObservableCollection<Unit> AvailableUnits { get; set; }

        /// <summary>
        /// The precision to use for general non schematic values.
        /// </summary>
        int GeneralPrecision { get; set; }

        /// <summary>
        /// The Precision to use for schematic values.
        /// </summary>
        int SchematicPrecision { get; set; }

        /// <summary>
        /// The unit being used
        /// </summary>
        Unit Unit { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Both UI overloads take an optional unit for a single call. This contract does not say
        /// what a null value or an unparsable string gives, so check the implementing type first.
        /// </summary>
        double ConvertToUI(Nullable<double> value, Unit unitToUse = null);
        double ConvertToUI(String value, Unit unitToUse = null);
        String ConvertToUIString(Nullable<double> value, Unit unitToUse = null);

        /// <summary>
        /// These mirror the UI methods in the other direction. Keep each UI and SI pair using the
        /// same unit so that a round trip returns the original value.
        /// </summary>
        Double ConvertToSI(Nullable<double> value, Unit unitToUse = null);
        Double ConvertToSI(string value, Unit unitToUse = null);
        string ConvertToSIString(Nullable<double> value, Unit unitToUse = null);

        #endregion  Methods
    }
}
