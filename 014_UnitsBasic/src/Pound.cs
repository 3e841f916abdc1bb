namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg • lb • Leta 
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]     //Both schemes have the same unit, so no need for two entries.
    [XmlName("lb")]
    public class Pound : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Pound()
        {
            FullName = "pound";
            ShortName = "lb";
            // One entry serves both British and US schemes; 10 lb becomes 4.5359237 kg.
            Factor = PoundFactor;
        }

        #endregion
    }
}
