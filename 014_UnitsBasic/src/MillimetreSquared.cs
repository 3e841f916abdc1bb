/*
 * Defines square millimetres; Milli squared gives 0.000001, so 1000000 mm² converts to 1 reference
 * unit.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class MillimetreSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MillimetreSquared()
        {
            FullName = "millimetres squared";
            ShortName = "mm²";
            Factor = Milli * Milli;
        }

        #endregion
    }
}
