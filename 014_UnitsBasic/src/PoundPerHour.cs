using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("lb-hour")]
    public class PoundPerHour : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerHour()
        {
            FullName = "pounds per hour";
            ShortName = "lb/hr";
            // 0.45359237 / 3600 ≈ 0.000126, so 3600 lb/hr becomes 0.45359237 kg/s.
            Factor = PoundFactor / HourFactor;
        }

        #endregion
    }
}
