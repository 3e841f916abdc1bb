using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    /// <summary>
    /// Pa G • kPa G • MPa G • bar G • psi G  • kgf/cm² G 
    /// </summary>
    [XmlName("pascals-g")]
    public class PascalGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PascalGauge()
        {
            FullName = "pascals gauge";
            ShortName = "Pa G";
            Factor = 1;
            // Only the offset differs from PascalAbs: 500 Pa G becomes 101825 Pa, and subtracting
            // the offset gives it back.
            Offset = Gauge;
        }

        #endregion
    }
}
