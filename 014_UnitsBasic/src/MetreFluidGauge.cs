/*
 * Defines metres of fluid gauge, taking MetreFluidFactor from Unit and adding the Gauge offset,
 * matching MetreFluid apart from the offset.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("metres-of-fluid")]
    public class MetreFluidGauge : Unit
    {
        #region OnPropertyChanged

        #endregion

        #region Variables

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MetreFluidGauge()
        {
            FullName = "metres fluid gauge";
            ShortName = "m fluid G";
            Factor = MetreFluidFactor;
            // To SI, 1 m fluid G converts to 9797.0003 + 101325 = 111122.0003.
            Offset = Gauge;
        }

        #endregion

    }
}
