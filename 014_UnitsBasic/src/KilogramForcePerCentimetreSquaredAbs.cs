/*
 * Defines kilogram force per square centimetre absolute, sharing factor 98066.5 with the plain and
 * gauge variants but leaving Offset at zero.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("kg-f-cm2-a")]
    public class KilogramForcePerCentimetreSquaredAbs : Unit
    {
        #region Variables

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramForcePerCentimetreSquaredAbs()
        {
            FullName = "kilogram force per centimetre squared absolute";
            ShortName = "kgf/cm² A";
            // With no offset, 1 kgf/cm² A converts to exactly 98066.5.
            Factor = KilogramForcePerCentimetreSquaredFactor;
        }

        #endregion

    }
}
