using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("tons-s")]
    public class LongTonPerSecond : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected LongTonPerSecond()
        {
            FullName = "long tons per second";
            ShortName = "long ton/s";
            // The rate is already per second, so only the mass factor applies: 1 long ton/s
            // becomes about 1016.05 kg/s.
            Factor = LongTonFactor;
        }

        #endregion
    }
}
