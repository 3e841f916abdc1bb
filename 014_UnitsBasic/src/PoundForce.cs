namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Newton • kiloNewton • Pound Force
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]    //Both schemes have the same unit, so no need for two entries.
    [XmlName("lf-force")]
    public class PoundForce : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundForce()
        {
            FullName = "pounds force";
            ShortName = "lbf";
            // One lbf converts to about 4.44822 N; the same constant feeds lbf/ft² and ft²/lb.
            Factor = PoundForceFactor;
        }

        #endregion
    }
}
