/*
 * Defines newton metres per degree with Factor 1, the reference that PoundForceFootPerDegree
 * scales to; values pass through conversion unchanged.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// N·m/° • lbf/°
    /// </summary>
    public class NewtonMetrePerDegree : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected NewtonMetrePerDegree()
        {
            FullName = "newton metres per degree";
            ShortName = "N·m/°";
            Factor = 1;
        }

        #endregion
    }
}
