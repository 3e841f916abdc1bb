/*
 * Defines kilopascals gauge with factor 1000 and the Gauge offset.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("kpa-g")]
    public class KilopascalGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilopascalGauge()
        {
            FullName = "kilopascals gauge";
            ShortName = "kPa G";
            Factor = Kilo;
            // 0 kPa G converts to 101325, and 101325 converts back to 0, so gauge zero maps to the
            // offset.
            Offset = Gauge;
        }

        #endregion
    }
}
