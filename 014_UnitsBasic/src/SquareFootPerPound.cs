/*
 * Defines square feet per pound; 10 ft²/lb converts to about 0.20885, because the squared foot
 * factor is divided by PoundForceFactor.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [XmlName("lb-ft2")]
    public class SquareFootPerPound : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected SquareFootPerPound()
        {
            FullName = "square feet per pound";
            ShortName = "ft²/lb";
            Factor = (FootFactor * FootFactor) / PoundForceFactor;  //0.020885
        }

        #endregion
    }
}
