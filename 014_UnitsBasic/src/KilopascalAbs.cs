/*
 * Defines kilopascals absolute with factor 1000 and no offset, so 101.325 kPa A converts to
 * 101325, unlike KilopascalGauge, which adds the Gauge offset.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("kpa-a")]
    public class KilopascalAbs : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilopascalAbs()
        {
            FullName = "kilopascals absolute";
            ShortName = "kPa A";
            Factor = Kilo;
        }

        #endregion
    }
}
