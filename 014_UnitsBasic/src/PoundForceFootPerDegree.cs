    namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// lbf·ft/° 
    /// </summary>
    public class PoundForceFootPerDegree : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundForceFootPerDegree()
        {
            FullName = "pound force foot per degree";
            ShortName = "lbf·ft/°";
            // 4.4482216 × 0.3048 ≈ 1.35582, so 1 lbf·ft/° becomes about 1.356 N·m/°.
            Factor = PoundForceFactor * FootFactor / 1; //Marked as per degree, so assume 1.
        }

        #endregion
    }
}
