/*
 * Backs a dialog that shows the changes made in a single scenario. Assigning Scenario builds a
 * change-summary view model from the shared data manager and sets the window title from the
 * scenario's name. The summary setter then sets the title again from the summary's own scenario
 * name.
 */
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using System.ComponentModel;

namespace ScenarioManager.ViewModels
{
    public class ShowScnChangesViewModel : BindableBase, IDialogViewModel, INotifyPropertyChanged
    {
        #region Private fields

        private readonly IDataManager dataMgr;
        private IScenario _Scenario;
        private ScnChangeSummaryViewModel _ScnChangeSummary;
        private string _WindowTitle = "";

        #endregion Private fields

        #region Constructors

        public ShowScnChangesViewModel(IDataManager dm)
        {
            dataMgr = dm;
        }

        #endregion Constructors

        #region Public properties

        public string WindowTitle
        {
            get { return _WindowTitle; }
            private set
            {
                if (_WindowTitle != value)
                    SetProperty(ref _WindowTitle, value);
            }
        }

        public IScenario Scenario
        {
            get { return _Scenario; }
            set
            {
                // The title and summary are built before the scenario is stored. Assigning the
                // summary also sets WindowTitle, this time from ScnName.
                if (_Scenario == value) return;
                WindowTitle = string.Format("Changes in scenario '{0}'", value.Name);
                ScnChangeSummary = new ScnChangeSummaryViewModel(dataMgr) { Scenario = value };
                SetProperty(ref _Scenario, value);
            }
        }

        public ScnChangeSummaryViewModel ScnChangeSummary
        {
            get { return _ScnChangeSummary; }
            set
            {
                if (_ScnChangeSummary == value) return;
                WindowTitle = string.Format("Changes in scenario '{0}'", value.ScnName);
                SetProperty(ref _ScnChangeSummary, value);
            }
        }

        #endregion Public properties

        #region INotifyPropertyChanged

        /// <summary>
        /// Always true; this dialog only displays information.
        /// </summary>
        public bool? DialogResult { get; } = true;

        #endregion INotifyPropertyChanged
    }
}
