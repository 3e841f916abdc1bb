/*
 * Defines pounds force per square foot for elasticity values in the British and US schemes.
 */
using System;
namespace NormeMex.Utility.UnitsBasic        //Numbers filled by eyeballing website.
{
    /// <summary>
    /// lbf/ft², 
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("lb-ft2")]
    public class PoundForcePerSquareFootElasticity : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PoundForcePerSquareFootElasticity()
        {
            FullName = "pounds force per square foot (elasticity)";
            ShortName = "lbf/ft²";
            // Pound force over square foot gives 4.4482216152605 / 0.09290304 ≈ 47.8803 reference
            // units per lbf/ft², with no offset.
            Factor = PoundForceFactor / Math.Pow(FootFactor, 2);
        }

        #endregion
    }
}
