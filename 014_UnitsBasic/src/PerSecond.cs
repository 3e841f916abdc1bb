/*
 * Defines the per-second rate unit with Factor 1 and no offset, so values convert unchanged.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class PerSecond : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PerSecond()
        {
            FullName = "per second";
            ShortName = "/s";
            Factor = 1;
        }

        #endregion
    }
}
