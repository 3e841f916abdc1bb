using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("tons-hour")]
    public class LongTonPerHour : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected LongTonPerHour()
        {
            FullName = "long tons per hour";
            ShortName = "long ton/hr";
            // 1016.0469 / 3600 ≈ 0.28224, so 1 long ton/hr is about 0.282 kg/s.
            Factor = LongTonFactor / HourFactor;
        }

        #endregion
    }
}
