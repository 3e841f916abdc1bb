namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • kPa • MPa • bar • psi • kgf/cm²
    /// </summary>
    public class PoundPerSquareInch : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerSquareInch()
        {
            FullName = "pounds per square inch";
            ShortName = "psi";
            // 1 psi is about 6894.757 Pa, so 14.7 psi becomes roughly 101353 Pa.
            Factor = PoundPerSquareInchFactor;
        }

        #endregion
    }
}
