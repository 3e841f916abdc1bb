using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("lb-s")]
    public class PoundPerSecond : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerSecond()
        {
            FullName = "pounds per second";
            ShortName = "lb/s";
            // The rate is already per second, so only the pound factor applies: 2 lb/s becomes
            // 0.90718474 kg/s.
            Factor = PoundFactor;
        }

        #endregion
    }
}
