/*
 * Defines a dimensionless unit with an empty short name and Factor 1.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class Unitless : Unit
    {
        #region "Constructor"

        protected Unitless()
        {
            FullName = "unitless";
            ShortName = "";
            Factor = 1;
        }

        #endregion

    }
}
