namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Joule • kJ • British Thermal Unit • Calorie
    /// </summary>
    [XmlName("cal")]
    public class Calorie : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Calorie()
        {
            FullName = "calories";
            ShortName = "cal";
            // One calorie converts to CalorieFactor joules, the same constant CaloriePerGramKelvin
            // scales by 1000.
            Factor = CalorieFactor;
        }

        #endregion
    }
}
