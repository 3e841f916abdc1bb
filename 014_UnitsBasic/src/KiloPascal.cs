namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Pa • kPa • MPa • bar • psi • kgf/cm²
    /// </summary>
    public class KiloPascal : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected KiloPascal()
        {
            FullName = "kilopascals";
            ShortName = "kPa";
            // 1 kPa is 1000 Pa. There is no offset, so the value is treated as absolute.
            Factor = Kilo;
        }

        #endregion
    }
}
