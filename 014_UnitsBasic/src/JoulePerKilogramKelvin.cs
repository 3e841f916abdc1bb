namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// J/(kg·K) • kJ/(kg·K) • Btu/(lb·°R) • cal/(g·K)
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI)]       //Metric, SI, British and US have the same unit.
    [XmlName("joule-kgk")]
    public class JoulePerKilogramKelvin : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected JoulePerKilogramKelvin()
        {
            FullName = "joules per kilogram kelvin";
            ShortName = "J/(kg·K)";
            // Reference unit for specific heat; Btu/(lb·°R), kJ/(kg·K) and cal/(g·K) all convert
            // into it.
            Factor = 1;
        }

        #endregion
    }
}
