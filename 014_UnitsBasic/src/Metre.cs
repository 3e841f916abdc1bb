namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • km • mi • ft
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI , UnitScheme.Metric)]
    [XmlName("metres")]
    public class Metre : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Metre()
        {
            FullName = "metres";
            ShortName = "m";
            // Length reference; the foot, yard, mile and kilometre factors are all in metres.
            Factor = 1;
        }

        #endregion
    }
}
