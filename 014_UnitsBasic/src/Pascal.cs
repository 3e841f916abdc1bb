namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • kPa • MPa • bar • psi • kgf/cm²
    /// </summary>
    public class Pascal : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Pascal()
        {
            FullName = "pascals";
            ShortName = "Pa";
            // Pressure reference; the Factor and Offset of every pressure unit lead to pascals.
            Factor = 1;
        }

        #endregion
    }
}
