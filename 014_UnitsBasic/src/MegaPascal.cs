namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • kPa • MPa • bar • psi • kgf/cm²
    /// </summary>
    public class MegaPascal : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MegaPascal()
        {
            FullName = "megapascals";
            ShortName = "MPa";
            // 1 MPa is 1e6 Pa, so 0.2 MPa becomes 200000 Pa.
            Factor = Mega;
        }

        #endregion
    }
}
