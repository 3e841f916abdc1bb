namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • kPa • MPa • bar • psi • kgf/cm²
    /// </summary>
    public class Bar : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Bar()
        {
            FullName = "bars";
            ShortName = "bar";
            // One bar is 100000 Pa, so 2.5 bar becomes 250000 Pa in SI.
            Factor = 100000.0;
        }

        #endregion
    }
}
