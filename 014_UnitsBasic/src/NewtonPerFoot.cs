/*
 * Defines newtons per foot; the factor 3.280839895013124 multiplies in, so 1 N/ft becomes about
 * 3.2808 in the N/m reference.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// N/m • N/ft 
    /// </summary>
    public class NewtonPerFoot : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected NewtonPerFoot()
        {
            FullName = "newtons per foot";
            ShortName = "N/ft";
            Factor = 3.280839895013124;
        }

        #endregion
    }
}
