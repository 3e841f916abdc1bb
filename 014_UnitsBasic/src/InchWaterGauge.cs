/*
 * Defines inches of water gauge: the inch-water factor 248.84380651255995 plus the Gauge offset,
 * so 1 in water G converts to about 101573.8438.
 */
namespace NormeMex.Utility.UnitsBasic    //Numbers filled by eyeballing website.
{
    [XmlName("inches-of-water")]
    public class InchWaterGauge : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected InchWaterGauge()
        {
            FullName = "inches water gauge";
            ShortName = "in water G";
            Factor = 248.84380651255995;
            Offset = Gauge;
        }

        #endregion
    }
}
