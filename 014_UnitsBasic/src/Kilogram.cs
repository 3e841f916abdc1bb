/*
 * Defines kilograms as the mass reference unit for the SI and Metric schemes; Factor 1 and zero
 * offset pass values through conversion unchanged.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg • lb • Leta 
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]
    [XmlName("kg")]
    public class Kilogram : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Kilogram()
        {
            FullName = "kilograms";
            ShortName = "kg";
            Factor = 1;
        }

        #endregion
    }
}
