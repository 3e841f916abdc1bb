namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// N/m • N/ft • dyn/cm • erg/cm² • reg/mm²     dyn/cm and erg/cm² are equal.  reg/mm²=0.1 erg/mm2 
    /// </summary>
    [XmlName("dyne-cm")]
    public class DynePerCentimetre : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected DynePerCentimetre()
        {
            FullName = "dynes per centimetre";
            ShortName = "dyn/cm";
            // 1 dyn is 1e-5 N and 1 cm is 0.01 m, so 1 dyn/cm = 0.001 N/m.
            Factor = Milli;
        }

        #endregion
    }
}
