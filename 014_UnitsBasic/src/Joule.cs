namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Joule • kJ • British Thermal Unit • Calorie
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]    //Both schemes have the same unit, so no need for two entries.
    [XmlName("joule")]
    public class Joule : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Joule()
        {
            FullName = "joules";
            ShortName = "J";
            // Energy reference unit; one entry serves both the SI and Metric schemes.
            Factor = 1;
        }

        #endregion
    }
}
