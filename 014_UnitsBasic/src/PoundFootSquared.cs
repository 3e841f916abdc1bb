using System;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg•m²  • lb•ft²
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]  //Both schemes have the same unit, so no need for two entries.
    [XmlName("lb-ft2")]
    public class PoundFootSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundFootSquared()
        {
            FullName = "pound feet squared";
            ShortName = "lb·ft²";
            // 0.45359237 × 0.3048² ≈ 0.04214, so 1 lb·ft² becomes about 0.0421 kg·m².
            Factor = PoundFactor * Math.Pow(FootFactor, 2);
        }

        #endregion
    }
}
