/*
 * Defines psi for elasticity values, sharing PoundPerSquareInchFactor with the pressure psi units,
 * so 1 psi converts to 6894.757 with no offset.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// psi (not lb/ft²)
    /// </summary>
    [XmlName("lb-in2")]
    public class PoundForcePerSquareInchElasticity : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundForcePerSquareInchElasticity()
        {
            FullName = "pounds force per square inch (elasticity)";
            ShortName = "psi";
            Factor = PoundPerSquareInchFactor;
        }

        #endregion
    }
}
