using System.Linq;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Unit designed to convert from relative values based on a percentage setting, to absolute based on a set value e.g. 95% at 75%RH
    /// </summary>
    [XmlName("relative")]
    public class Relative : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Relative()
        {
            FullName = "relative";
            ShortName = "relative";
            // Centi scales percentages to fractions: 95 relative becomes 0.95, and 0.95 turns back
            // into 95 on the way to the UI.
            Factor = Centi;
        }

        #endregion
    }
}
