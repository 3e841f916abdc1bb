namespace NormeMex.Utility.UnitsBasic   //Numbers filled by eyeballing website.
{
    /// <summary>
    /// J/(kg·K) • kJ/(kg·K) • Btu/(lb·°R) • cal/(g·K) 
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("btu-lbf")]
    public class BritishThermalUnitPerPoundRankine : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected BritishThermalUnitPerPoundRankine()
        {
            FullName = "British thermal units per pound degree Rankine";
            ShortName = "Btu/(lb·°R)";
            // 1055.05585 / 0.45359237 / (5/9) ≈ 4186.8, so 1 Btu/(lb·°R) becomes about 4186.8
            // J/(kg·K). The last step divides by 5/9 because one rankine degree spans 5/9 of a
            // kelvin.
            Factor = BritishThermalUnitFactor / PoundFactor / RankineFactor; //Last is technically difference in reference temperature.  See:- https://Kelvin.to/rankine-to-kelvin-formula.html  and  https://www.mathsisfun.com/temperature-conversion.html
        }

        #endregion
    }
}
