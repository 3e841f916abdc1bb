using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("kg-min")]
    public class KilogramPerMinute : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramPerMinute()
        {
            FullName = "kilograms per minute";
            ShortName = "kg/min";
            // Divides by the 60 s minute, so 120 kg/min becomes 2 kg/s.
            Factor = 1 / MinuteFactor;
        }

        #endregion
    }
}
