/*
 * Defines square feet; squaring the foot factor gives 0.3048 × 0.3048 = 0.09290304 reference units
 * per ft².
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class FootSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected FootSquared()
        {
            FullName = "feet squared";
            ShortName = "ft²";
            Factor = FootFactor * FootFactor;
        }

        #endregion
    }
}
