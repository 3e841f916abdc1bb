using System.Linq;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m fluid • ft fluid • mm water • in water. 
    /// </summary>
    public class InchWater : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected InchWater()
        {
            // The factor equals MetreFluidFactor × 0.0254, so 1 in water gives about 248.84 Pa.
            FullName = "inches water";
            ShortName = "in water";
            //Factors and units are from vendor data - marked as relative to water at 60F
            Factor = 248.84380651255995;
        }

        #endregion
    }
}
