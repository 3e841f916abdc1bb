using System.ComponentModel;

namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Represents the possible selection of unit schemes. These should match the values in the xml file.
    /// If you change one be sure to change the other.
    /// Description attribute where used is the string used in the design database
    /// </summary>
    public enum UnitScheme
    {
        /// <summary>
        /// The Description strings are what the design database stores. The integer values follow
        /// declaration order, so reordering or renaming members changes what stored data maps to.
        /// </summary>
        [Description("SI")]
        SI,

        [Description("Metric")]
        Metric,

        [Description("US")]
        US,

        [Description("British")]
        British,

        [Description("User Defined")]
        UserDefined
    }
}
