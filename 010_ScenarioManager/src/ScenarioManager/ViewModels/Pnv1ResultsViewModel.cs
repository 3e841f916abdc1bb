/*
 * Defines the view model for one row of a results list, showing one scenario's outcome and
 * offering actions on it. The row keeps the scenario and the dialog service and data manager it
 * was built with. StatusColour maps the scenario's exit code to a text brush. Each command opens
 * either a dialog listing the scenario's changes or the scenario's report file, in plain or
 * max/min form.
 */
using Prism.Commands;
using Prism.Mvvm;
using ScenarioManager.Engine;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ScenarioManager.ViewModels
{
    public class Pnv1ResultsLineViewModel : BindableBase, IDialogViewModel, INotifyPropertyChanged
    {
        #region Fields

        private readonly IDialogService dlgSvc;
        private readonly IDataManager dataMgr;

        /// <summary>
        /// Backing field for Scenario, and also read by StatusColour and the commands.
        /// </summary>
        private IScenario _Scenario;

        #endregion Fields

        #region Constructors

        public Pnv1ResultsLineViewModel(IDialogService ds, IDataManager dm)
        {
            dlgSvc = ds;
            dataMgr = dm;
            // None of the commands can ever be disabled, because each can-execute delegate returns
            // true.
            ViewScnChangesCmd = new DelegateCommand(onViewScnChanges, () => { return true; });
            ViewOpFileCmd = new DelegateCommand(() => { onViewOpFile(); }, () => { return true; });
            // Both file commands call the same handler, and only this one passes true to ask for
            // the max/min form of the report.
            ViewOpFileMaxMinCmd = new DelegateCommand(() => { onViewOpFile(true); }, () => { return true; });
        }

        #endregion Constructors

        #region Pubic properties

        public DelegateCommand ViewScnChangesCmd { get; private set; }
        public DelegateCommand ViewOpFileCmd { get; private set; }
        public DelegateCommand ViewOpFileMaxMinCmd { get; private set; }

        public IScenario Scenario
        {
            get
            {
                return _Scenario;
            }
            set
            {
                if (_Scenario == value)
                    return;
                SetProperty(ref _Scenario, value);
            }
        }

        /// <summary>
        /// Black means the run succeeded and amber means it finished with warnings. Any other exit
        /// code, or a null scenario (whose Result is then null), falls through to red.
        /// </summary>
        public Brush StatusColour
        {
            get
            {
                switch (_Scenario?.Result)
                {
                    case CalcExitCode.StatusOk:
                        return Brushes.Black;
                    case CalcExitCode.StatusWarnings:
                        return amber;

                    default:
                        return Brushes.Red;
                }
            }
        }

        #endregion Pubic properties

        #region INotifyPropertyChanged

        /// <summary>
        /// Always true; these results rows offer no cancel path.
        /// </summary>
        public bool? DialogResult { get; } = true;

        #endregion INotifyPropertyChanged

        private void onViewScnChanges()
        {
            // A fresh dialog view model is built on each click, and it shares this row's data
            // manager so the change summary uses the same model type.
            ShowScnChangesViewModel vm = new ShowScnChangesViewModel(dataMgr) { Scenario = Scenario };
            dlgSvc.Raise(vm);
        }
        private void onViewOpFile(bool minMax = false)
        {
            Utils.ShowPnvReportFile(Scenario, minMax);
        }

        /// <summary>
        /// Shared by every call to StatusColour for the warning case, so one brush is created per
        /// row rather than one per read.
        /// </summary>
        private readonly SolidColorBrush amber = new SolidColorBrush(Color.FromRgb(0xff, 0xbf, 0x00));
    }
}
