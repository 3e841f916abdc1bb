/*
 * Defines kilograms per cubic metre as the density reference unit for SI and Metric; Factor 1 and
 * zero offset leave values unchanged, unlike PoundPerCubicFoot.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/m³
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]
    [XmlName("kg-m3")]
    public class KilogramPerCubicMetre : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramPerCubicMetre()
        {
            FullName = "kilograms per cubic metre";
            ShortName = "kg/m³";
            Factor = 1;
        }

        #endregion
    }
}
