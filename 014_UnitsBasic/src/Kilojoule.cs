namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Joule • kJ • British Thermal Unit • Calorie
    /// </summary>
    [XmlName("kJoule")]
    public class Kilojoule : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Kilojoule()
        {
            FullName = "kilojoules";
            ShortName = "kJ";
            // 1 kJ is 1000 J, so 2.5 kJ becomes 2500 J.
            Factor = Kilo;
        }

        #endregion
    }
}
