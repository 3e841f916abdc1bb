/*
 * Backs the results dialog for a run of a scenario set. It builds one result-row view model per
 * scenario that is not a dummy. Each row gets the dialog service and data manager given to this
 * view model, so its commands can open further dialogs. TransientResultsViewModel derives from
 * this class and reuses the same row list.
 */
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ScenarioManager.ViewModels
{
    public class SteadyStateResultsViewModel : BindableBase, IDialogViewModel, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Protected so the derived transient results view model can use the same services.
        /// </summary>
        protected readonly IDialogService dlgSvc;
        protected readonly IDataManager dataMgr;

        private IScenarioSet _ScenarioSet;
        private ObservableCollection<Pnv1ResultsLineViewModel> _Results = new ObservableCollection<Pnv1ResultsLineViewModel>();

        private string _WindowTitle = "";

        #endregion Fields

        #region Constructors

        public SteadyStateResultsViewModel(IDialogService ds, IDataManager dm)
        {
            dlgSvc = ds;
            dataMgr = dm;
        }

        #endregion Constructors

        #region Public properties

        public IScenarioSet ScenarioSet
        {
            get { return _ScenarioSet; }
            set
            {
                if (_ScenarioSet == value)
                    return;
                // The old rows are cleared before anything else, so assigning null leaves an empty
                // list and the previous title.
                Results.Clear();
                if (value == null)
                {
                    SetProperty(ref _ScenarioSet, value);
                    return;
                }
                WindowTitle = string.Format("Results of running scenario set '{0}'", value.Name);
                foreach (var item in value.Scenarios)
                {
                    // Dummy entries get no results row.
                    if (item.IsADummy)
                        continue;
                    Results.Add(new Pnv1ResultsLineViewModel(dlgSvc, dataMgr) { Scenario = item });
                }
                SetProperty(ref _ScenarioSet, value);
            }
        }

        public ObservableCollection<Pnv1ResultsLineViewModel> Results
        {
            get
            { return _Results; }
            private set
            { SetProperty(ref _Results, value); }
        }

        public InvertableBool NoResults
        {
            // True when there is no set, or when it holds at most one entry. It is computed on
            // each read and raises no change notification of its own.
            get { return _ScenarioSet == null || _ScenarioSet.Scenarios.Count <= 1; }
        }

        public string WindowTitle
        {
            get { return _WindowTitle; }
            private set
            {
                if (_WindowTitle != value)
                    SetProperty(ref _WindowTitle, value);
            }
        }

        #endregion Public properties

        #region INotifyPropertyChanged

        /// <summary>
        /// Always true; the dialog only reports results.
        /// </summary>
        public bool? DialogResult { get; } = true;

        #endregion INotifyPropertyChanged
    }
}
