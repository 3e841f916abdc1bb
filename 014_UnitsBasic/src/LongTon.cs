namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// kg • lb • Leta 
    /// </summary>
    public class LongTon : Unit
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected LongTon()
        {
            FullName = "long tons";
            ShortName = "ton";
            // One long ton is LongTonFactor kilograms, about 1016.05 kg.
            Factor = LongTonFactor;
        }

        #endregion        
    }
}
