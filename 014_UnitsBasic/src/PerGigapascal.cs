/*
 * Defines the per-gigapascal unit; Factor 1 / Giga divides, so 5 /GPa converts to 0.000000005 in
 * per-pascal terms.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [XmlName("gpa")]
    public class PerGigapascal : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PerGigapascal()
        {
            FullName = "per gigapascal";
            ShortName = "/GPa";
            Factor = 1 / Giga;
        }

        #endregion
    }
}
