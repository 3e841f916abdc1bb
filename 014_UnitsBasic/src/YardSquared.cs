/*
 * Defines square yards; 0.9144 squared gives 0.83612736 reference units per yd², with no offset.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class YardSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected YardSquared()
        {
            FullName = "yards squared";
            ShortName = "yd²";
            Factor = YardFactor * YardFactor;
        }

        #endregion
    }
}
