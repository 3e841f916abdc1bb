using System.Collections.ObjectModel;

namespace NormeMex.Utility.UnitsBasic
{
    public class BuiltInUnitScheme : IUnitScheme
    {
        #region "Constructor"

        #endregion

        #region Properties

        /// <summary>
        /// Name of the unit scheme.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Contains a list of all the unit mappings.
        /// </summary>
        public ObservableCollection<IUnitSchemeItem> UnitSchemeItems { get; set; }

        #endregion

        /// <summary>
        /// Starts with an empty item collection so mappings can be added without a null check; Name
        /// stays null until set.
        /// </summary>
        public BuiltInUnitScheme()
        {
            UnitSchemeItems = new ObservableCollection<IUnitSchemeItem>();
        }
    }
}
