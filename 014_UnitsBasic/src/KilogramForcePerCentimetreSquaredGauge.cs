/*
 * Defines kilogram force per square centimetre gauge, with factor 98066.5 as for the absolute
 * variant plus the Gauge offset applied after scaling.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    /// <summary>
    /// kgf/cm² G
    /// </summary>
    [XmlName("kg-f-cm2-g")]
    public class KilogramForcePerCentimetreSquaredGauge : Unit
    {
        #region Variables

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramForcePerCentimetreSquaredGauge()
        {
            FullName = "kilogram force per centimetre squared gauge";
            ShortName = "kgf/cm² G";
            Factor = KilogramForcePerCentimetreSquaredFactor;
            // To SI, 1 kgf/cm² G gives 98066.5 × 1 + 101325 = 199391.5; from SI the offset is
            // subtracted before dividing by the factor.
            Offset = Gauge;
        }

        #endregion

    }
}
