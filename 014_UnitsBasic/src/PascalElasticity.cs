/*
 * Defines pascals for elasticity values in the SI scheme; Factor 1 makes it the reference that the
 * GPa, kgf/cm², lbf/ft² and psi elasticity units scale to.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • MPa • psi
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("pa")]
    public class PascalElasticity : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PascalElasticity()
        {
            FullName = "pascals (elasticity)";
            ShortName = "Pa";
            Factor = 1;
        }

        #endregion
    }
}
