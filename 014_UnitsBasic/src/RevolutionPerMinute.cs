/*
 * Defines revolutions per minute with Factor 1, so rpm values pass through conversion unchanged.
 */
namespace NormeMex.Utility.UnitsBasic
{
    public class RevolutionPerMinute : Unit
    {
        #region Constructor

        protected RevolutionPerMinute()
        {
            FullName = "revolutions per minute";
            ShortName = "rpm";
            Factor = 1;
        }

        #endregion
    }
}
