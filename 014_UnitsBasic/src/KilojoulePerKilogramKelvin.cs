/*
 * Defines kilojoules per kilogram kelvin; Factor Kilo scales to the J/(kg·K) reference, so 4.2
 * kJ/(kg·K) converts to 4200, and converting back divides by 1000.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// J/(kg·K) • kJ/(kg·K) • Btu/(lb·°R) • cal/(g·K)
    /// </summary>
    [XmlName("kj-kgk")]
    public class KilojoulePerKilogramKelvin : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilojoulePerKilogramKelvin()
        {
            FullName = "kilojoules per kilogram kelvin";
            ShortName = "kJ/(kg·K)";
            Factor = Kilo;
        }

        #endregion
    }
}
