/*
 * Drives a dialog that exports one scenario of a set as a model file into a chosen folder. Setting
 * ScenarioSet fills Scenarios and preselects the first entry; the folder comes from the browse
 * command and the name from binding. The SdfName and SdfFolder setters both recompute
 * ReadyToExport, and OkCmd observes that flag, so OK is enabled only when the folder exists and a
 * name is entered. OK checks the name, asks the data manager to export, then closes the window
 * with a true result; Cancel closes it with false.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace ScenarioManager.ViewModels
{
    public class ExportScenarioModelViewModel : BindableBase, IDialogViewModel
    {
        /// <summary>
        /// Holds the set whose scenarios are offered; assigning it through ScenarioSet rebuilds
        /// Scenarios.
        /// </summary>
        private IScenarioSet _ScenarioSet;
        /// <summary>
        /// Must be assigned through DataMgr before OkCmd runs, since the OK action calls it
        /// directly.
        /// </summary>
        private IDataManager _DataMgr;
        private ObservableCollection<IScenario> _Scenarios;
        private IScenario _SelectedScenario;
        private bool _ReadyToExport;

        public DelegateCommand BrowseForFolderCmd { get; private set; }
        public DelegateCommand<Window> OkCmd { get; private set; }
        public DelegateCommand<Window> CancelCmd { get; private set; }

        #region Constructor
        public ExportScenarioModelViewModel()
        {
            // The folder picker only changes SdfFolder; a cancelled dialog leaves the previous
            // folder in place.
            BrowseForFolderCmd = new DelegateCommand(() =>
            {
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog dlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
                {
                    Title = "Pick folder for export...",
                    IsFolderPicker = true,
                    AddToMostRecentlyUsedList = false,
                    AllowNonFileSystemItems = false,
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };
                if (dlg.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    SdfFolder = dlg.FileName;
                }
            },
            () => { return true; });

            // OK stays disabled until ReadyToExport is true; ObservesProperty re-queries the
            // can-execute check each time ReadyToExport raises a change.
            OkCmd = new DelegateCommand<Window>(w =>
                {
                    // GetSafeFilePath's output is compared against the raw name: any difference
                    // means the name was altered, so the user is told and the dialog stays open
                    // for correction.
                    string fName = Utils.GetSafeFilePath(_SdfName);
                    if (fName != _SdfName)
                    {
                        MessageBox.Show($"Name '{SdfName}' contains characters not allowed in file names.\nPlease correct and try again.", "Illegal SDF name", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // Export runs with the currently selected scenario, the chosen folder and the
                    // checked name.
                    _DataMgr.ExportScenarioModel(SelectedScenario, SdfFolder, fName);

                    w.DialogResult = true;
                    w.Close();
                },
                w => { return ReadyToExport; })
                .ObservesProperty(() => ReadyToExport);

            CancelCmd = new DelegateCommand<Window>(w =>
            {
                w.DialogResult = false;
                w.Close();
            },
            w => { return true; });
        }

        #endregion Constructor

        #region Property getters and setters
        public IScenarioSet ScenarioSet
        {
            get { return _ScenarioSet; }
            set
            {
                if(_ScenarioSet != value)
                {
                    SetProperty(ref _ScenarioSet, value);
                    // The first and last scenarios of the set are left out of the list. Example:
                    // with five scenarios cnt is 3, and Skip(1).Take(3) keeps the second, third
                    // and fourth.
                    int cnt = _ScenarioSet.Scenarios.Count - 2;
                    Scenarios = new ObservableCollection<IScenario>(_ScenarioSet.Scenarios.Skip(1).Take(cnt));
                    // Preselects the first listed scenario so OK has a selection to export.
                    SelectedScenario = Scenarios[0];
                }
            }
        }

        public IDataManager DataMgr
        {
            get { return _DataMgr; }
            set
            {
                if (_DataMgr != value)
                {
                    SetProperty(ref _DataMgr, value);
                }
            }
        }

        public ObservableCollection<IScenario> Scenarios
        {
            get { return _Scenarios; }
            set
            {
                if(_Scenarios != value)
                {
                    SetProperty(ref _Scenarios, value);
                }
            }
        }

        public IScenario SelectedScenario
        {
            get { return _SelectedScenario; }
            set
            {
                if(_SelectedScenario != value)
                {
                    SetProperty(ref _SelectedScenario, value);
                }
            }
        }

        private string _SdfName = "";
        public string SdfName
        {
            get { return _SdfName; }
            set
            {
                if(_SdfName != value)
                {
                    SetProperty(ref _SdfName, value);
                    // Readiness needs both parts: an existing folder and a non-empty name. A name
                    // typed before any folder is picked leaves ReadyToExport false until SdfFolder
                    // is set.
                    this.ReadyToExport = System.IO.Directory.Exists(_SdfFolder) && !String.IsNullOrEmpty(_SdfName);
                }
            }
        }

        private string _SdfFolder = "";
        public string SdfFolder
        {
            get { return _SdfFolder; }
            set
            {
                if(_SdfFolder != value)
                {
                    SetProperty(ref _SdfFolder, value);
                    // Same test as in SdfName, so whichever of the two changes last decides
                    // readiness; a folder removed after selection is only noticed when one of them
                    // changes again.
                    ReadyToExport = System.IO.Directory.Exists(_SdfFolder) && !String.IsNullOrEmpty(_SdfName);
                }
            }
        }

        public bool ReadyToExport
        {
            get { return _ReadyToExport; }
            set
            {
                if(_ReadyToExport != value)
                {
                    SetProperty(ref _ReadyToExport, value);
                }
            }
        }
        #endregion Property getters and setters

        #region Implementation of IDialogResult

        /// <inheritdoc />

        // there is no OK or cancel - just close any and all
        public bool? DialogResult => true;

        #endregion Implementation of IDialogResult
    }
}
