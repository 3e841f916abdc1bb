/*
 * Defines kilogram force per square centimetre for elasticity values, with factor 98066.5 and no
 * offset, so 2 kgf/cm² converts to 196133.
 */
namespace NormeMex.Utility.UnitsBasic        //Numbers filled by eyeballing website.
{
    /// <summary>
    /// kg-f/cm²
    /// </summary>
    [XmlName("kg-cm2")]
    public class KilogramForcePerCentimetreSquaredElasticity : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramForcePerCentimetreSquaredElasticity()
        {
            FullName = "kilograms force per centimetre squared (elasticity)";
            // This is the same short name as the pressure unit; only FullName tells the two apart.
            ShortName = "kgf/cm²";
            Factor = KilogramForcePerCentimetreSquaredFactor;
        }

        #endregion
    }
}
