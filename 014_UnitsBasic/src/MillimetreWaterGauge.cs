using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    [XmlName("mm-of-water")]
    public class MillimetreWaterGauge : Unit
    {
        #region OnPropertyChanged

        #endregion

        #region Variables

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MillimetreWaterGauge()
        {
            FullName = "millimetres water gauge";
            ShortName = "mm water G";
            Factor = 9.797000256399999;   //Numbers filled by eyeballing website.  Marked as At 60F one decimal place.
            // The Gauge offset sits on top of the mm water factor: 0 mm water G maps to 101325 Pa
            // and 100 mm water G to about 102305 Pa.
            Offset = Gauge;
        }

        #endregion

    }
}
