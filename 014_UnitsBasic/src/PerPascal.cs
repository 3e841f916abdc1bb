/*
 * Defines the per-pascal unit as the inverse-pressure reference at Factor 1, which PerGigapascal
 * scales to.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [XmlName("pa")]
    public class PerPascal : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PerPascal()
        {
            FullName = "per pascal";
            ShortName = "/Pa";
            Factor = 1;
        }

        #endregion
    }
}
