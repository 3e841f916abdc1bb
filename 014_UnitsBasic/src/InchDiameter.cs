/*
 * Defines inches for the diameter quantity in the British and US schemes; 1 in converts to 0.0254,
 * against MetreDiameter at Factor 1.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • mm • in
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("inches")]
    public class InchDiameter : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected InchDiameter()
        {
            FullName = "inches";
            ShortName = "in";
            Factor = InchFactor;
        }

        #endregion
    }
}
