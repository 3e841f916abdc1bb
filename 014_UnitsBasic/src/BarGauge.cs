/*
 * Defines the bar gauge pressure unit, with the same 100000 factor as bar absolute plus the shared
 * Gauge offset from Unit.
 */
using System.Linq;

namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("bar-g")]
    public class BarGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected BarGauge()
        {
            FullName = "bar gauge";
            ShortName = "bar G";
            Factor = 100000.0;
            // The offset is added after scaling on the way to SI, so 1 bar G gives 100000 + 101325
            // = 201325.
            Offset = Gauge;
        }

        #endregion
    }
}
