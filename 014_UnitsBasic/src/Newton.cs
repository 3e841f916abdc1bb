/*
 * Defines newtons as the force reference unit for the SI and Metric schemes; at Factor 1,
 * PoundForce values convert into these.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Newton
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]
    [XmlName("newtons")]
    public class Newton : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Newton()
        {
            FullName = "newtons";
            ShortName = "N";
            Factor = 1;
        }

        #endregion
    }
}
