namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • km • mi • ft
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]     //Both schemes have the same unit, so no need for two entries.
    [XmlName("feet")]
    public class Foot : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Foot()
        {
            FullName = "feet";
            ShortName = "ft";
            // FootFactor is 12 × 0.0254 = 0.3048, so 10 ft becomes 3.048 m.
            Factor = FootFactor;
        }

        #endregion
    }
}
