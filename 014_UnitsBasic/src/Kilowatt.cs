/*
 * Defines kilowatts for the Metric scheme, scaling by 1000 to the watt reference that Watt holds
 * at Factor 1; 2.5 kW converts to 2500 and back.
 */
using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// W • kW • Btu/hr
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.Metric)]
     [XmlName("kW")]
    public class Kilowatt : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Kilowatt()
        {
            FullName = "kilowatt";
            ShortName = "kW";
            Factor = Kilo;
        }

        #endregion
    }
}
