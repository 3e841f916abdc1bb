/*
 * Defines radians against the degree reference: 1 rad converts to 57.29577951308232, since Degree
 * has Factor 1.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [XmlName("rad")]
    public class Radian : Unit
    {
        #region Constructor

        protected Radian()
        {
            FullName = "radians";
            ShortName = "rad";
            Factor = 57.29577951308232;
        }

        #endregion
    }
}
