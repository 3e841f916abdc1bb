/*
 * Backs a dialog listing, for each editable scenario in a set, a summary of its changes. Assigning
 * ScenarioSet sets the title and rebuilds the list. Only scenarios that have at least one change
 * are kept, and NoModsToScenarios records whether the list ended up empty.
 */
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace ScenarioManager.ViewModels
{
    public class ShowScnSetChangesViewModel : BindableBase, IDialogViewModel, INotifyPropertyChanged
    {
        #region Fields

        private readonly IDataManager dataMgr;

        private IScenarioSet _ScenarioSet;
        private string _WindowTitle = "";
        /// <summary>
        /// The same collection instance is cleared and refilled on each rebuild, rather than being
        /// replaced.
        /// </summary>
        private ObservableCollection<ScnChangeSummaryViewModel> _ScnChanges = new ObservableCollection<ScnChangeSummaryViewModel>();
        /// <summary>
        /// Starts true, so the view shows the no-modifications state until a set with changes is
        /// assigned.
        /// </summary>
        private InvertableBool _NoModsToScenarios = true;

        #endregion Fields

        #region Constructors

        public ShowScnSetChangesViewModel(IDataManager dm)
        {
            dataMgr = dm;
        }

        #endregion Constructors

        #region Properties

        public string WindowTitle
        {
            get { return _WindowTitle; }
            private set
            {
                if (_WindowTitle != value)
                    SetProperty(ref _WindowTitle, value);
            }
        }

        public ObservableCollection<ScnChangeSummaryViewModel> ScnChanges
        {
            get { return _ScnChanges; }
            private set
            { SetProperty(ref _ScnChanges, value); }
        }

        public IScenarioSet ScenarioSet
        {
            get { return _ScenarioSet; }
            set
            {
                if (_ScenarioSet == value) return;
                WindowTitle = string.Format("Changes in scenario set '{0}'", value.Name);
                SetProperty(ref _ScenarioSet, value);
                // The list is filled after the set is stored, because populateScnChanges reads the
                // ScenarioSet property.
                populateScnChanges();
            }
        }

        public InvertableBool NoModsToScenarios
        {
            get { return _NoModsToScenarios; }
            set
            {
                if (_NoModsToScenarios == value) return;
                SetProperty(ref _NoModsToScenarios, value);
            }
        }

        #endregion Properties

        #region Private methods

        private void populateScnChanges()
        {
            _ScnChanges.Clear();
            // The first and last entries are not counted as scenarios, so a set of two or fewer
            // entries shows a warning and leaves the list empty. NoModsToScenarios then keeps its
            // previous value.
            if (ScenarioSet == null || ScenarioSet.Scenarios.Count <= 2)
            {
                MessageBox.Show("There are no scenarios, so cannot show changes.", "Noscenarios in scenario set", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            NoModsToScenarios = true;
            // Covers indexes 1 to Count-2, skipping the first and last entries. For example, with
            // 5 entries, indexes 1, 2 and 3 are checked.
            for (int i = 1; i < ScenarioSet.Scenarios.Count - 1; ++i)
            {
                ScnChangeSummaryViewModel scs = new ScnChangeSummaryViewModel(dataMgr, ScenarioSet.Scenarios[i]);
                if (scs.Changes.Count > 0)
                {
                    _ScnChanges.Add(scs);
                    NoModsToScenarios = false;
                }
            }
            // The instance is the same, so SetProperty here raises no change notification;
            // bindings follow the collection's own change events instead.
            ScnChanges = _ScnChanges;
        }

        #endregion Private methods

        #region INotifyPropertyChanged

        public bool? DialogResult { get; private set; } = true;

        #endregion INotifyPropertyChanged
    }
}
