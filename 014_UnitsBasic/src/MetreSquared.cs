/*
 * Defines square metres as the area reference at Factor 1, which the other squared units scale to.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class MetreSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MetreSquared()
        {
            FullName = "metres squared";
            ShortName = "m²";
            Factor = 1;
        }

        #endregion
    }
}
