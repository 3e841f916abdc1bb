using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("tons-min")]
    public class LongTonPerMinute : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected LongTonPerMinute()
        {
            FullName = "long tons per minute";
            ShortName = "long ton/min";
            // 1016.0469 / 60 ≈ 16.934, so 1 long ton/min becomes about 16.93 kg/s.
            Factor = LongTonFactor / MinuteFactor;
        }

        #endregion
    }
}
