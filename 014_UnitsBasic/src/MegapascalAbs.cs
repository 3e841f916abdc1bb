/*
 * Defines megapascals absolute with factor 1000000 and no offset, so 0.5 MPa A converts to 500000;
 * MegapascalGauge differs only by adding the Gauge offset.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("mpa-a")]
    public class MegapascalAbs : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MegapascalAbs()
        {
            FullName = "megapascals absolute";
            ShortName = "MPa A";
            Factor = Mega;
        }

        #endregion
    }
}
