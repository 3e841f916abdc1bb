using System.Collections.ObjectModel;

namespace NormeMex.Utility.UnitsBasic
{
    using System.Dynamic;

    /// <summary>
    /// This interface describes the contract we have with any our UnitScheme wrapper
    ///.
    /// </summary>
    public interface IUnitScheme
    {
        #region Properties
        string Name { get; set; }
        ObservableCollection<IUnitSchemeItem> UnitSchemeItems { get; set; }
        #endregion
    }

    /// <summary>
    /// This pairs one quantity type with the unit and the two precisions chosen for it. These
    /// precisions are kept separately from the ones on IQuantityType.
    /// </summary>
    public interface IUnitSchemeItem
    {
        #region Properties

        /// <summary>
        /// Unit should be one of QuantityType.AvailableUnits.
        /// </summary>
        IQuantityType QuantityType { get; set; }

        Unit Unit { get; set; }

        /// <summary>
        /// The precision to use for general non schematic values.
        /// </summary>
        int GeneralPrecision { get; set; }

        /// <summary>
        /// The Precision to use for schematic values.
        /// </summary>
        int SchematicPrecision { get; set; }

        #endregion
    }

    
}
