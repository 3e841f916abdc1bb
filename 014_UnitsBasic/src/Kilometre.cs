namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • km • mi • ft
    /// </summary>
    public class Kilometre : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Kilometre()
        {
            FullName = "kilometres";
            ShortName = "km";
            // 1 km is 1000 m, so 1.5 km becomes 1500 m.
            Factor = Kilo;
        }

        #endregion
    }
}
