namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg•m² • lb•ft²
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]  //Both schemes have the same unit, so no need for two entries.
    [XmlName("kg-m2")]
    public class KilogramMetreSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramMetreSquared()
        {
            FullName = "kilogram metres squared";
            ShortName = "kg·m²";
            // Reference unit for this quantity; lb·ft² converts into it through PoundFactor ×
            // FootFactor².
            Factor = 1;
        }

        #endregion
    }
}
