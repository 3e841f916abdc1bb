using System.Linq;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m fluid • ft fluid • mm water • in water. 
    /// </summary>
    public class MillimetreWater : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MillimetreWater()
        {
            // The factor is MetreFluidFactor / 1000, so 1 mm water gives about 9.797 Pa.
            FullName = "millimetres water";
            ShortName = "mm water";
            //Factors and units are from vendor data - marked as relative to water at 60F
            Factor = 9.797000256399999;
        }

        #endregion
    }
}
