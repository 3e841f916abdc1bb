/*
 * Defines square inches; 0.0254 squared gives 0.00064516 reference units per in², so 10 in²
 * becomes 0.0064516.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class InchSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected InchSquared()
        {
            FullName = "inches squared";
            ShortName = "in²";
            Factor = InchFactor * InchFactor;
        }

        #endregion
    }
}
