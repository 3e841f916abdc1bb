using System;
using System.Linq;
using System.Reflection;                 //.Single()
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg/s • kg/min • kg/hr • lb/hr • lb/min • lb/s • Leta/hr • Leta/min • Leta/s
    /// </summary>
    [XmlName("kg-s")]
    public class KilogramPerSecond : Unit
    {
        #region Constructor

        protected KilogramPerSecond()
        {
            FullName = "kilograms per second";
            ShortName = "kg/s";
            // Mass-flow reference; every other kg, lb and long ton rate converts into kg/s.
            Factor = 1;
        }
        #endregion
    }
}
