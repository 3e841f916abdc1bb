using System.Linq;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m fluid • ft fluid • mm water • in water. //Factors and units are from vendor data - marked as relative to water at 60F 
    /// </summary>
    public class FootFluid : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected FootFluid()
        {
            FullName = "feet fluid";
            ShortName = "ft fluid";
            // Equals MetreFluidFactor × 0.3048 (about 2986.13), so one foot of fluid gives about
            // 2986 Pa.
            Factor = 2986.125678150719;
        }

        #endregion
    }
}
