/*
 * Defines psi gauge for the British and US schemes, scaling by the psi factor and then adding the
 * Gauge offset.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("psi-g")]
    public class PoundPerSquareInchGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerSquareInchGauge()
        {
            FullName = "pounds per square inch gauge";
            ShortName = "psi G";
            Factor = PoundPerSquareInchFactor;
            // 0 psi G converts to 101325, and 10 psi G converts to 68947.57 + 101325 = 170272.57.
            Offset = Gauge;
        }

        #endregion
    }
}
