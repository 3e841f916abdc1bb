/*
 * Defines feet of fluid gauge, reusing the foot-fluid factor 2986.125678150719 and adding the
 * Gauge offset when converting to SI.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("feet-of-fluid")]
    public class FootFluidGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected FootFluidGauge()
        {
            FullName = "feet fluid gauge";
            ShortName = "ft fluid G";
            Factor = 2986.125678150719;
            // To SI, 1 ft fluid G becomes 2986.1257 + 101325 = 104311.1257.
            Offset = Gauge;
        }

        #endregion        
    }
}
