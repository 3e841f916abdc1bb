namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// N/m • N/ft • dyn/cm • erg/cm² • reg/mm²     dyn/cm and erg/cm² are equal.  reg/mm²=0.1 erg/mm2
    /// </summary>
    [XmlName("reg-mm2")]
    public class ErgPerMillimetreSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected ErgPerMillimetreSquared()
        {
            FullName = "ergs per millimetre squared";
            ShortName = "erg/mm²";
            // 1 erg over 1 mm² is 1e-7 J / 1e-6 m² = 0.1 J/m², which is 0.1 N/m.
            Factor = 0.1;          
        }

        #endregion
    }
}
