/*
 * Defines kilogram force per square metre for elasticity values; 9.80665 is the centimetre factor
 * 98066.5 divided by 10000, so 1 kgf/m² converts to 9.80665.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg-f/m²
    /// </summary>
    [XmlName("kg-m2")]
    public class KilogramForcePerMetreSquaredElasticity : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramForcePerMetreSquaredElasticity()
        {
            FullName = "kilograms force per metre squared (elasticity)";
            ShortName = "kgf/m²";
            Factor = 9.80665;
        }

        #endregion
    }
}
