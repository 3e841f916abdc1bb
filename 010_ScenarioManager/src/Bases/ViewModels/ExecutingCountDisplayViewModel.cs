/*
 * Shows a live count of scenarios still executing. The constructor subscribes to the
 * ExecutingCountChange event from the supplied aggregator, and each publication rewrites
 * CountText, which raises change notification for the bound view.
 */
using System;
using Prism.Events;
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Events;

namespace ScenarioManager.ViewModels
{
    public class ExecutingCountDisplayViewModel : BindableBase, IDialogViewModel
    {
        private string _CountText = "";
        #region Constructors

        public ExecutingCountDisplayViewModel(IEventAggregator ea)
        {
            // Each payload replaces the whole message, e.g. NewCount 3 gives "There are 3
            // scenarios still executing."
            ea.GetEvent<ExecutingCountChange>().Subscribe(e => CountText = $"There are {e.NewCount} scenarios still executing.");
        }
        #endregion Constructors



        #region Properties
        public string CountText
        {
            get { return _CountText; }
            set { SetProperty(ref _CountText, value); }
        }

        #endregion Properties

        #region Implementation of IDialogResult

        /// <inheritdoc />
        public string WindowTitle => "Number of scenario PIPENET sessions still calculating.";

        // there is no OK or cancel - just close any and all
        public bool? DialogResult => true;
        #endregion
    }
}
