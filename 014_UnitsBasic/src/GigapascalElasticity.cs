namespace NormeMex.Utility.UnitsBasic        //Numbers filled by eyeballing website.
{
    /// <summary>
    /// GPa
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("gpa")]
    public class GigapascalElasticity : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected GigapascalElasticity()
        {
            FullName = "gigapascals(elasticity)";
            ShortName = "GPa";
            Factor = Giga;
        }

        #endregion
    }
}
