/*
 * Defines the bar absolute pressure unit, which scales by 100000 with no offset, so 2 bar A
 * converts to 200000 reference units and back.
 */
using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("bar-abs")]
    public class BarAbs : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected BarAbs()
        {
            FullName = "bar absolute";
            ShortName = "bar A";
            Factor = 100000.0;
        }

        #endregion
    }
}
