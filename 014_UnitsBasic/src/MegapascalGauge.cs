/*
 * Defines megapascals gauge with factor 1000000 plus the Gauge offset.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("mpa-g")]
    public class MegapascalGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MegapascalGauge()
        {
            FullName = "megapascals gauge";
            ShortName = "MPa G";
            Factor = Mega;
            // To SI, 1 MPa G gives 1000000 + 101325 = 1101325; the offset itself is not scaled by
            // the factor.
            Offset = Gauge;
        }

        #endregion
    }
}
