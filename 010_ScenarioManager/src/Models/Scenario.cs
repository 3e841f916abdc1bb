/*
 * Holds one scenario's name, folder, spec profiles and last run status, and derives all of its
 * file paths. Setting Name or ParentFolder recomputes ScenarioFolder, whose setter recomputes
 * ScenarioModelStem. Every model, library and result path is that stem plus an extension. Name is
 * the only property that raises PropertyChanged. The copy constructor gives the copy its own
 * profile objects but shares the ScenarioSet reference.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using ScenarioManager.Annotations;
using ScenarioManager.Engine;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ScenarioManager.Models
{
    /// <summary>
    /// A scenario, as managed by the ScenarioManager although not necessarily including all custom data necessary
    /// </summary>
    public class Scenario : IScenario, ICheckedNotifyPropertyChanged {
        /// <param name="toCopy">The scenario to copy</param>
        public Scenario(IScenario toCopy) {
            // Name is assigned while ScenarioSet is still null, so no duplicate check runs here.
            // ParentFolder, set below, then rebuilds the folder from the new name.
            Name = toCopy.Name + " - Copy";
            // A copy starts as not run, whatever the source's result.
            Result = CalcExitCode.StatusNotrun;
            Message = "";
            IsADummy = toCopy.IsADummy;
            IsReadOnly = toCopy.IsReadOnly;
            ParentFolder = toCopy.ParentFolder;
            ScenarioSet = toCopy.ScenarioSet; // Share this!
            // Each profile is cloned through the SpecProfile copy constructor so that editing the
            // copy's values leaves the original scenario untouched.
            SpecProfiles = new List<ISpecProfile>(
                 toCopy.SpecProfiles.Select(tcp => new SpecProfile(tcp))
             );
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public Scenario() {
            Result = CalcExitCode.StatusNotrun;
            Message = "";
        }

        public InvertableBool IsReadOnly { get; set; } = false;
        public InvertableBool IsADummy { get; set; } = false;

        private string _Name = "", _ScenarioFolder = "", _ParentFolder = "";
        public string Name {
            get { return _Name; }
            set {
                // PropertyChanged is raised after this block even when the value is unchanged or
                // cleared; only a rejected duplicate name returns without raising it.
                if(_Name != value) {
                    if(String.IsNullOrEmpty(value)) { // Input is invalid. Clear the name and folder
                        _Name = "";
                        _ScenarioFolder = "";
                    }
                    else {
                        // The duplicate check runs only once the scenario belongs to a set; on
                        // rejection the old name is kept.
                        if(ScenarioSet != null && !ScenarioSet.ValidateScenarioName(value)) {
                            MessageBox.Show("Sorry! That scenario name is already being used. Please choose another.","Duplicate name", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        _Name = value;
                        // The model stem repeats the name inside its own folder, so a name N under
                        // parent P gives files named P/safe(N)/safe(N).sdf.
                        ScenarioFolder = Path.Combine(ParentFolder, value.GetSafeFilePath());
                    }
                }
                onPropertyChanged();
            }
        }
        public string ScenarioFolder {
            get { return _ScenarioFolder; }
            set {
                _ScenarioFolder = value;
                // Reads Name at call time, which is why the Name setter updates _Name before
                // assigning ScenarioFolder.
                ScenarioModelStem = Path.Combine(_ScenarioFolder, Name.GetSafeFilePath());
            }
        }
        public string ParentFolder {
            get { return _ParentFolder; }
            set {
                _ParentFolder = value;
                ScenarioFolder = Path.Combine(ParentFolder, Name.GetSafeFilePath());
            }
        }

        /// <summary>
        /// Stays null after the parameterless constructor until a name or folder is assigned; the
        /// extension paths below are then just the extensions.
        /// </summary>
        public string ScenarioModelStem { get; private set; }
        public string ScenarioModelFullPath { get { return ScenarioModelStem + ".sdf"; } }
        public string ScenarioLibraryFullPath { get { return ScenarioModelStem + ".slf"; } }
        public string ScenarioResPath { get { return ScenarioModelStem + ".res"; } }
        public string ScenarioOutPath { get { return ScenarioModelStem + ".out"; } }
        public string ScenarioXmlPath { get { return ScenarioModelStem + ".xml"; } }
        public string ScenarioSrfPath { get { return ScenarioModelStem + ".srf"; } }
        public string ScenarioDavPath { get { return ScenarioModelStem + ".DAV"; } }
        /// <summary>
        /// Relative scenario folders are resolved against the current working directory.
        /// </summary>
        public string ScenarioTmpFolder { get { return Path.Combine(Path.GetFullPath(ScenarioFolder), ".tmp"); } }

        public List<ISpecProfile> SpecProfiles { get; set; }

        public IScenarioSet ScenarioSet { get; set; }

        public CalcExitCode Result { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// These checks hit the disk on every read and raise no change notification.
        /// </summary>
        public InvertableBool OutFileExists => System.IO.File.Exists(ScenarioOutPath);
        public InvertableBool DavFileExists => System.IO.File.Exists(ScenarioDavPath);
        public InvertableBool ResFileExists => System.IO.File.Exists(ScenarioResPath);

        public InvertableBool OutOrDavFileExists => (bool)OutFileExists || (bool)DavFileExists; // We might want to show time series plots for some scenario

        // Boilerplate, necessary for data binding
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Lets callers test whether a handler is already attached, so the same delegate is not
        /// subscribed twice.
        /// </summary>
        public bool HasPropChgdHandler(PropertyChangedEventHandler hndlr) {
            return PropertyChanged?.GetInvocationList()?.Contains(hndlr) == true;
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void onPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
