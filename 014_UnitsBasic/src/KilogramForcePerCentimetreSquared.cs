namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • kPa • MPa • bar • psi • kgf/cm²
    /// </summary>
    public class KilogramForcePerCentimetreSquared : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KilogramForcePerCentimetreSquared()
        {
            FullName = "kilograms force per centimetre squared";
            ShortName = "kgf/cm²";
            // 98066.5 Pa is 9.80665 N spread over 1e-4 m², so 2 kgf/cm² gives 196133 Pa.
            Factor = KilogramForcePerCentimetreSquaredFactor;
        }

        #endregion
    }
}
