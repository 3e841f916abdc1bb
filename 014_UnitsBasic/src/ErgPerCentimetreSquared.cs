namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// N/m • N/ft • dyn/cm • erg/cm² • reg/mm²     dyn/cm and erg/cm² are equal.  reg/mm²=0.1 erg/mm2
    /// </summary>
    [XmlName("erg-cm2")]
    public class ErgPerCentimetreSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected ErgPerCentimetreSquared()
        {
            FullName = "ergs per centimetre squared";
            ShortName = "erg/cm²";
            // 1 erg is 1e-7 J over 1e-4 m², giving 0.001 J/m², which is the same as 0.001 N/m.
            Factor = Milli;       //Equal to dyne per centimetre.
        }

        #endregion
    }
}
