/*
 * Defines pounds per cubic foot for British and US density values.
 */
using System;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// lb/ft³
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("lb-ft3")]
    public class PoundPerCubicFoot : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundPerCubicFoot()
        {
            FullName = "pounds per cubic foot";
            ShortName = "lb/ft³";
            // 0.45359237 divided by 0.3048 cubed (0.028316846592) gives about 16.0185 per lb/ft³,
            // so 10 lb/ft³ converts to about 160.185.
            Factor = PoundFactor / Math.Pow(FootFactor, 3);       //16.0185467979645
        }

        #endregion
    }
}
