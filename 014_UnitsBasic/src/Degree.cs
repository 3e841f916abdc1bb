/*
 * Defines degrees as the angle reference unit; Factor 1 leaves values unchanged in both
 * directions.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [XmlName("deg")]
    public class Degree : Unit
    {
        #region Constructor

        protected Degree()
        {
            FullName = "degrees";
            ShortName = "°";
            Factor = 1;
        }

        #endregion
    }
}
