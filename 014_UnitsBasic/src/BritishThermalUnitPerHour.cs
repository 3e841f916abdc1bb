using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// W • kW • Btu/hr
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]    //Both schemes have the same unit, so no need for two entries.
    [XmlName("Btu-hour")]
    public class BritishThermalUnitPerHour : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected BritishThermalUnitPerHour()
        {
            FullName = "British thermal units per hour";
            ShortName = "Btu/hr";
            // Energy per hour to watts: 1055.05585 / 3600 ≈ 0.29307, so 1000 Btu/hr is about 293
            // W.
            Factor = BritishThermalUnitFactor / HourFactor;
        }

        #endregion
    }
}
