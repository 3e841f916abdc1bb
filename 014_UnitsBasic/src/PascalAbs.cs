using System.Linq;
namespace NormeMex.Utility.UnitsBasic                    //Eyeballed factors from https://www.download.bkfabrications.co.uk/cgi-bin/pressure-conversion.pl
{
    /// <summary>
    /// Pa A • kPa A • MPa A • bar A • psi A • kgf/cm² A 
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("pascals-abs")]
    public class PascalAbs : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PascalAbs()
        {
            FullName = "pascals absolute";
            ShortName = "Pa A";
            // Factor 1 and no offset, so absolute pascals are the SI value itself, listed under
            // the SI scheme.
            Factor = 1;
        }

        #endregion
    }
}
