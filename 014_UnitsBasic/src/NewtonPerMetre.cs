/*
 * Defines newtons per metre as the reference for this quantity in SI and Metric at Factor 1, which
 * NewtonPerFoot and the dyne and erg units scale to.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// N/m • N/ft 
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI , UnitScheme.Metric)]
    public class NewtonPerMetre : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected NewtonPerMetre()
        {
            FullName = "newtons per metre";
            ShortName = "N/m";
            Factor = 1;
        }

        #endregion
    }
}
