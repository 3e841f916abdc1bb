/*
 * Defines millimetres for diameters in the Metric scheme; with Factor 0.001, 25.4 mm converts to
 * 0.0254, the same value as 1 in from InchDiameter.
 */
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • mm • in
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("millimetres")]
    public class MillimetreDiameter : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected MillimetreDiameter()
        {
            FullName = "millimetres";
            ShortName = "mm";
            Factor = Milli;
        }

        #endregion
    }
}
