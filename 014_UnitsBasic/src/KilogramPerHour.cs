using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("kg-hour")]
    public class KilogramPerHour : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramPerHour()
        {
            FullName = "kilograms per hour";
            ShortName = "kg/hr";
            // Per-hour rates divide by 3600 to reach kg/s, so 3600 kg/hr becomes 1 kg/s.
            Factor = 1 / HourFactor;
        }

        #endregion
    }
}
