namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// m • km • mi • ft
    /// </summary>
    [XmlName("yards")]
    public class Yard : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected Yard()
        {
            FullName = "yard";
            ShortName = "yd";
            // 0.9144 m per yard, three times FootFactor, so 10 yd becomes 9.144 m.
            Factor = YardFactor;
        }

        #endregion
    }
}
