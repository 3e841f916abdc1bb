using System.Linq;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m fluid • ft fluid • mm water • in water. //Factors and units are from vendor data - marked as relative to water at 60F 
    /// </summary>
    public class MetreFluid : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MetreFluid()
        {
            FullName = "metres fluid";
            ShortName = "m fluid";
            // One metre of fluid gives about 9797 Pa. The ft, in and mm fluid factors scale this
            // by their length.
            Factor = MetreFluidFactor;
        }

        #endregion
    }
}
