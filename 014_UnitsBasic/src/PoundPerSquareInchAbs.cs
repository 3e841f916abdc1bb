/*
 * Defines psi absolute, using the psi factor with zero offset, unlike PoundPerSquareInchGauge.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("psi-a")]
    public class PoundPerSquareInchAbs : Unit
    {

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerSquareInchAbs()
        {
            FullName = "pounds per square inch absolute";
            ShortName = "psi A";
            // 14.7 psi A converts to 14.7 × 6894.757 ≈ 101352.93, with nothing added.
            Factor = PoundPerSquareInchFactor;
        }

        #endregion
    }
}
