namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Joule • kJ • British Thermal Unit • Calorie
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]    //Both schemes have the same unit, so no need for two entries.
    public class BritishThermalUnit : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected BritishThermalUnit()
        {
            FullName = "British thermal unit";
            ShortName = "Btu";
            // One entry serves both British and US schemes; 1 Btu converts to 1055.05585 J through
            // the shared constant.
            Factor = BritishThermalUnitFactor;
        }

        #endregion
    }
}
