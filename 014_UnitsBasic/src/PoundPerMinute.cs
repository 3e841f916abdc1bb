using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("lb-min")]
    public class PoundPerMinute : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerMinute()
        {
            FullName = "pounds per minute";
            ShortName = "lb/min";
            // 0.45359237 / 60 ≈ 0.00756, so 60 lb/min becomes 0.45359237 kg/s.
            Factor = PoundFactor / MinuteFactor;
        }

        #endregion
    }
}
