namespace NormeMex.Utility.UnitsBasic     //Numbers filled by eyeballing website.
{
    /// <summary>
    /// J/(kg·K) • kJ/(kg·K) • Btu/(lb·°R) • cal/(g·K) cal/(g·°C)
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("cal-gmc")]   //Metric allows two options, Centigrade and Kelvin.
    public class CaloriePerGramKelvin : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected CaloriePerGramKelvin()
        {
            FullName = "calories per gram kelvin";
            ShortName = "cal/(g·K)";
            // Grams to kilograms multiplies by 1000: 1 cal/(g·K) becomes 1000 × 4.2 = 4200
            // J/(kg·K).
            Factor = Kilo * CalorieFactor;
        }

        #endregion
    }
}
