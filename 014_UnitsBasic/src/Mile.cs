/*
 * Defines miles; 1 mi converts to 1609.344 reference units, where Metre has Factor 1.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class Mile : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Mile()
        {
            FullName = "miles";
            ShortName = "mi";
            Factor = 1609.344;
        }

        #endregion
    }
}
