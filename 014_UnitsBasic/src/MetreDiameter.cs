/*
 * Defines metres for the diameter quantity in the SI scheme; Factor 1 makes it the reference that
 * InchDiameter and MillimetreDiameter scale to.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • mm • in
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("metres")]
    public class MetreDiameter : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MetreDiameter()
        {
            FullName = "metres";
            ShortName = "m";
            Factor = 1;
        }

        #endregion
    }
}
