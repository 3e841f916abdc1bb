using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// W • kW • Btu/hr
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI)]         
    [XmlName("W")]          //Both have the same.
    public class Watt : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Watt()
        {
            FullName = "watt";
            ShortName = "W";
            // Power reference unit; kW and Btu/hr convert into watts, with 1 Btu/hr about 0.293 W.
            Factor = 1;
        }

        #endregion
    }
}
