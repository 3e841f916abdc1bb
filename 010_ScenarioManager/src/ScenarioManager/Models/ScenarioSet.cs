/*
 * Builds and keeps a set of scenarios from a master model XML file. InitialiseFromMasterModel
 * loads the file, lets the derived class read units and specification definitions, then puts a
 * read-only "Master values" scenario at index 0 and a placeholder "Add scenario..." entry at the
 * end. Each scenario's SpecProfiles list is index-aligned with SpecDefs, and code here relies on
 * that alignment. Scenario names are mirrored in a hash set that is used to check and generate
 * names. ReconcileOpenedScnSet rebuilds a fresh set of the same concrete type from the master
 * file, updates this set in place to match it, and reports what changed. SpecDef is a plain data
 * holder for one node's specification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.XPath;
using ScenarioManager.Annotations;
using ScenarioManager.Infrastructure;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Properties;

namespace ScenarioManager.Models
{
    [Serializable]
    public abstract class ScenarioSet : INotifyPropertyChanged, IScenarioSet
    {
        private string _Name = "";
        private string _Description;
        /// <summary>
        /// The brief text keeps 45 characters and adds "...", so it is at most 48 characters long.
        /// </summary>
        private const int descriptionBriefMaxLen = 48;
        private string _DescriptionBrief;
        private string _MasterFilePath = "";
        private string _ScnSetFolder;
        private string _ScnSetFileFullPath;
        /// <summary>
        /// ReconcileOpenedScnSet reads and writes these flags by reflection. Any mismatch is copied
        /// onto the opened SpecDef without replacing it.
        /// </summary>
        private static readonly List<PropertyInfo> specDefPropsForComparison = new List<PropertyInfo>
        {
            typeof(ISpecDef).GetProperty(nameof(ISpecDef.HasAnlSpec)),
            typeof(ISpecDef).GetProperty(nameof(ISpecDef.HasDesSpec)),
            typeof(ISpecDef).GetProperty(nameof(ISpecDef.HasTmpSpec))
        };
        /// <summary>
        /// During reconciliation, a changed value is copied into the opened SpecDef's profile and
        /// into the Master values scenario's profile at the same index. Other scenarios keep their
        /// own values.
        /// </summary>
        private static readonly List<PropertyInfo> specPrfPropsForComparison = new List<PropertyInfo>
        {
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.Value1)),
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.Value2)),
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.Exponent)),
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.Frequency)),
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.PhaseShift)),
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.StartTime)),
            typeof(ISpecProfile).GetProperty(nameof(ISpecProfile.StopTime))
        };

        /// <summary>
        /// Holds the names of scenarios added through AddScenario and InsertScenario. It backs
        /// ValidateScenarioName and GenerateNewScenarioName.
        /// </summary>
        protected HashSet<string> scenarioNames = new HashSet<string>();
        private readonly ObservableCollection<IScenario> _Scenarios = new ObservableCollection<IScenario>();
        /// <summary>
        /// Outside code only sees this read-only wrapper, so scenarios are added and removed
        /// through the methods below, which keep scenarioNames in step.
        /// </summary>
        private readonly ReadOnlyObservableCollection<IScenario> _ReadOnlyScenarios;
        private List<ISpecDef> _SpecDefs = new List<ISpecDef>();

        protected ScenarioSet()
        {
            // The wrapper is built once over the same collection, so later changes to _Scenarios
            // show through it and are raised to its observers.
            _ReadOnlyScenarios = new ReadOnlyObservableCollection<IScenario>(_Scenarios);
        }

        /// <summary>
        /// Setting Name also recomputes ScnSetFolder and raises a change every time, even when the
        /// value is the same.
        /// </summary>
        public string Name
        {
            get => _Name;
            set
            {
                _Name = value;
                ScnSetFolder = ConstructScnSetFolderFromName(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Description
        {
            get => _Description;
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    var len = value.Length;
                    // Example: a 50-character description becomes its first 45 characters plus
                    // "...". A description of exactly 45 characters is kept whole, because 45 is
                    // not greater than 45.
                    DescriptionBrief = len > descriptionBriefMaxLen - 3
                        ? value.Substring(0, descriptionBriefMaxLen - 3) + "..."
                        : value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        public string DescriptionBrief
        {
            get => _DescriptionBrief;
            set
            {
                if (_DescriptionBrief != value)
                {
                    _DescriptionBrief = value;
                    OnPropertyChanged(nameof(DescriptionBrief));
                }
            }
        }

        public string ScnSetFolder
        {
            get => _ScnSetFolder;
            set
            {
                if (_ScnSetFolder != value)
                {
                    _ScnSetFolder = value;
                    OnPropertyChanged(nameof(ScnSetFolder));
                }
            }
        }
        
        /// <summary>
        /// The folder is the user application-data folder joined with the name after it passes
        /// through Utils.GetSafeFilePath.
        /// </summary>
        public static string ConstructScnSetFolderFromName(string name) => Path.Combine(Globals.ScnMgrApplicationDataUser, Utils.GetSafeFilePath(name));

        public string ScnSetFileFullPath
        {
            get => _ScnSetFileFullPath;
            set
            {
                if (_ScnSetFileFullPath != value)
                {
                    _ScnSetFileFullPath = value;
                    OnPropertyChanged(nameof(ScnSetFileFullPath));
                }
            }
        }

        /// <summary>
        /// This is backed by _MasterFilePath, which InitialiseFromMasterModel checks and loads. The
        /// setter raises a change even when the value is the same.
        /// </summary>
        public string MasterModelPath
        {
            get => _MasterFilePath;
            set
            {
                _MasterFilePath = value;
                OnPropertyChanged(nameof(MasterModelPath));
            }
        }
        /// <summary>
        /// Returns false after a warning when the path is empty or the file is missing. Otherwise
        /// it resets the set, loads the XML and calls the two derived hooks in order. The order
        /// matters because the hooks read the xdoc and networkElement fields set just before them.
        /// </summary>
        public bool InitialiseFromMasterModel()
        {
            if (string.IsNullOrEmpty(_MasterFilePath) || !File.Exists(_MasterFilePath))
            {
                var reason = string.IsNullOrEmpty(_MasterFilePath) ? " (.sdf) file not specified" : $" ({_MasterFilePath} not found";
                System.Windows.MessageBox.Show($@"Master model {reason}.", @"Bad master model.",
                                               System.Windows.MessageBoxButton.OK,
                                               System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            // Clearing first means a repeat call does not leave old scenarios, spec definitions or
            // names behind.
            Clear();
            // Name is only defaulted when empty. Setting it also sets ScnSetFolder, which must
            // happen before InsertScenario, because setScnFolder copies _ScnSetFolder into each
            // new scenario.
            if (string.IsNullOrEmpty(Name))
                Name = Path.GetFileNameWithoutExtension(_MasterFilePath);

            xdoc = XDocument.Load(_MasterFilePath);
            networkElement =
                xdoc.XPathSelectElement("/Project/*[starts-with(name(), 'Network-')]");
            setupUnitsFromModel();
            // If the derived hook fails, nothing has been added to _Scenarios yet, so the set is
            // left empty.
            if (!populateFromMasterFile())
                return false;

            // The new list holds each SpecDef's Profile in SpecDefs order, so SpecProfiles[i]
            // belongs to SpecDefs[i]. Reconciliation assumes this scenario stays at index 0.
            InsertScenario(0, new Scenario
            {
                Name = "Master values",
                SpecProfiles = new List<ISpecProfile>(SpecDefs.Select(sd => sd.Profile)),
                IsReadOnly = true,
                IsADummy = false,
                ScenarioSet = this,
            });

            AddDummy();

            return true;
        }

        /// <summary>
        /// Appends the placeholder unless the last scenario is already one. Last() throws on an
        /// empty collection, so at least one scenario must exist. The placeholder is not added
        /// through AddScenario, so its name is not put in scenarioNames.
        /// </summary>
        public void AddDummy()
        {
            if (_Scenarios.Last().IsADummy)
                return;

            _Scenarios.Add(new Scenario
            {
                Name = "Add scenario...",
                SpecProfiles = new List<ISpecProfile>(SpecDefs.Select(sd => sd.Profile)),
                IsReadOnly = false,
                IsADummy = true,
                ScenarioSet = this,
            });
        }

        /// <summary>
        /// Meant for derived classes. It warns and returns false when the master model gave no
        /// specification definitions.
        /// </summary>
        protected bool validateScenarioSet()
        {
            if (SpecDefs.Count == 0)
            {
                System.Windows.MessageBox.Show(
                    "In order to create scenarios, you must pre-select the specifications (via their nodes) that you want to include in the scenario set. We could not find any specifications in the master model that were marked as selected for the scenario manager.\n Please re-open the master model in PIPENET and identify the specifications you want to include: Right mouse button on the node and choose \"Include Spec. in scenarios\". Then try again in the scenario manager.",
                    @"No specifications found.",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        public virtual bool IsTransientModel => false;
        public virtual bool IsSteadyStateModel => false;

        /// <summary>
        /// Returns true when the name is not already recorded. The default string comparison of the
        /// HashSet is case-sensitive, so "scenario 1" and "Scenario 1" both pass.
        /// </summary>
        public bool ValidateScenarioName(string name) => !scenarioNames.Contains(name);

        #region Implementation of IScenarioSet        
        /// <summary>
        /// Called by InitialiseFromMasterModel after xdoc and networkElement are set, and before
        /// populateFromMasterFile.
        /// </summary>
        abstract protected void setupUnitsFromModel();
        
        abstract protected bool populateFromMasterFile();

        /// <summary>
        /// ReconcileOpenedScnSet assigns into the returned dictionary, so its updates last only if
        /// the getter returns the same instance each time.
        /// </summary>
        abstract public Dictionary<SpecificationQuantity, string> UnitXmlForSpcQty { get; }

        /// <summary>
        /// Sets the scenario's folder, appends it and records its name. HashSet.Add ignores a name
        /// that is already present.
        /// </summary>
        public void AddScenario(IScenario scn)
        {
            setScnFolder(scn);
            _Scenarios.Add(scn);
            scenarioNames.Add(scn.Name);
        }

        /// <summary>
        /// An index at or beyond Count appends instead of throwing. For example, index 5 in a list
        /// of 3 adds at position 3. A negative index passes the check and Insert throws.
        /// </summary>
        public void InsertScenario(int index, IScenario newScenario)
        {
            setScnFolder(newScenario);
            if (_Scenarios.Count > index)
            {
                _Scenarios.Insert(index, newScenario);
                scenarioNames.Add(newScenario.Name);
            }
            else
            {
                _Scenarios.Add(newScenario);
                scenarioNames.Add(newScenario.Name);
            }
        }

        /// <summary>
        /// Does nothing for a scenario that is not in the collection.
        /// </summary>
        public void RemoveScenario(IScenario scn)
        {
            if (_Scenarios.Contains(scn))
            {
                _Scenarios.Remove(scn);
                scenarioNames.Remove(scn.Name);
            }
        }

        /// <summary>
        /// Copies the folder current at the time of the call. Renaming the set later does not
        /// change ParentFolder on scenarios already added.
        /// </summary>
        void setScnFolder(IScenario scn) => scn.ParentFolder = _ScnSetFolder;

        public PipenetModule ModelType { get; set; }

        /// <summary>
        /// SpecDefs.Clear empties the current list in place, so any other holder of the same list
        /// reference sees it emptied too.
        /// </summary>
        public void Clear()
        {
            _Scenarios.Clear();
            SpecDefs.Clear();
            scenarioNames.Clear();
        }

        public SpecificationQuantity FlowType { get; set; }

        public List<ISpecDef> SpecDefs
        {
            get => _SpecDefs;
            set
            {
                _SpecDefs = value;
                OnPropertyChanged(nameof(SpecDefs));
            }
        }

        protected XElement networkElement;
        protected XDocument xdoc;

        public ReadOnlyObservableCollection<IScenario> Scenarios
        {
            get => _ReadOnlyScenarios;
        }

        /// <summary>
        /// Needs the master file to exist. Any failure returns false before this set is touched.
        /// When something is reported, asLoaded is set to false. Otherwise it keeps the value
        /// passed in.
        /// </summary>
        public bool ReconcileOpenedScnSet(ref bool asLoaded)
        {
            if (!File.Exists(MasterModelPath))
            {
                System.Windows.MessageBox.Show(
                    $"Master model cannot be found: '{MasterModelPath}'.\nThat prevents scenario generation from being possible.",
                    @"Master model not found.",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
                return false;
            }

            // Needs a public parameterless constructor on the concrete type. The fresh copy is
            // built from the file exactly as a new set would be.
            var refreshedScnSet = (IScenarioSet) Activator.CreateInstance(GetType());
            refreshedScnSet.ModelType = ModelType;
            refreshedScnSet.MasterModelPath = MasterModelPath;
            if (!refreshedScnSet.InitialiseFromMasterModel())
                return false;

            // Reconciliation between previous sceanrio-set and refreshed version:
            //  First add a comment about what actually changed between the two versions
            //  Next: look for differences, make the changes to the opened set and add the comment.
            var changes = new List<Tuple<string, string, string>>();
            // Positions in SpecDefs of nodes that no longer exist in the master model.
            var notFoundIndices = new List<int>();
            // Pairs the opened position with the refreshed SpecDef that will replace it.
            var changedFundamentally = new List<Tuple<int, ISpecDef>>();
            var detailsChanged = new List<ISpecDef>();
            var newNodeSpecs = new List<string>();
            // Units check...
            foreach (var uXml in refreshedScnSet.UnitXmlForSpcQty)
                if (!UnitXmlForSpcQty.TryGetValue(uXml.Key, out var oldUnit) || !refreshedScnSet.UnitXmlForSpcQty[uXml.Key].Equals(oldUnit))
                {
                    // When the old map lacks the key, oldUnit is null and the report shows an
                    // empty 'From' value.
                    changes.Add(new Tuple<string, string, string>(uXml.Key.ToString(),
                                                                  oldUnit,
                                                                  refreshedScnSet.UnitXmlForSpcQty[uXml.Key]));
                    UnitXmlForSpcQty[uXml.Key] = refreshedScnSet.UnitXmlForSpcQty[uXml.Key];
                }

            // Check for changed etc...
            for (int i = 0; i < SpecDefs.Count; i++)
            {
                var openedSD = SpecDefs[i];
                // Spec definitions are matched by node name. Find returns the first match, or null
                // when the node is gone.
                var refreshedSD = refreshedScnSet.SpecDefs.Find(s => openedSD.NodeName == s.NodeName);
                if (refreshedSD == null)
                    notFoundIndices.Add(i);
                else
                {
                    // A change in any of these four makes the whole SpecDef replaceable, so the
                    // detail comparison is skipped for it.
                    if (openedSD.ProfileTimeFunction != refreshedSD.ProfileTimeFunction
                        || openedSD.SpecificationQuantity != refreshedSD.SpecificationQuantity
                        || openedSD.NodeType != refreshedSD.NodeType
                        || openedSD.Profile.IsPointsProfileSpec != refreshedSD.Profile.IsPointsProfileSpec)
                    {
                        changedFundamentally.Add(new Tuple<int, ISpecDef>(i, refreshedSD));
                        continue;
                    }

                    // Otherwise what has actually changed... 
                    var changed = false;
                    foreach (var pi in specDefPropsForComparison)
                    {
                        var originalSpecVal = pi.GetValue(openedSD);
                        var nowSpecVal = pi.GetValue(refreshedSD);
                        // Values are boxed by reflection, so Equals compares their contents rather
                        // than references.
                        if (!originalSpecVal.Equals(nowSpecVal))
                        {
                            pi.SetValue(openedSD, nowSpecVal);
                            changed = true;
                        }
                    }

                    foreach (var pi in specPrfPropsForComparison)
                    {
                        var originalSpecVal = pi.GetValue(openedSD.Profile);
                        var nowSpecVal = pi.GetValue(refreshedSD.Profile);
                        if (!originalSpecVal.Equals(nowSpecVal))
                        {
                            pi.SetValue(openedSD.Profile, nowSpecVal);
                            // Scenarios[0] is taken to be the Master values scenario, and index i
                            // to be this node's profile there.
                            pi.SetValue(Scenarios[0].SpecProfiles[i], nowSpecVal);
                            changed = true;
                        }
                    }

                    if (changed)
                        detailsChanged.Add(openedSD);
                }
            }

            bool toReport = false;
            string reportText =
                "Master-model has changed and the following changes have been made to the opened Scenario Set...\n";

            if (changes.Any())
            {
                reportText += @"These units have changed:-
";
                reportText = changes.Aggregate(reportText,
                                               (r, tup) => r +
                                                           $@"    {tup.Item1}: From '{tup.Item2}' to '{tup.Item3}'
");
                toReport = true;
            }

            if (notFoundIndices.Any())
            {
                reportText += @"These nodes (and hence their specifications) have been removed:-
";
                // Names are read from SpecDefs before the removal loop below. This order keeps the
                // indexes pointing at the removed nodes.
                reportText = notFoundIndices.Aggregate(reportText,
                                                       (r, ind) => r + $@"    {SpecDefs[ind].NodeName}
");
                toReport = true;
            }

            if (changedFundamentally.Any())
            {
                reportText +=
                    @"The specification(s) for these nodes have changed fundamentally and they have been replaced:-
";
                reportText = changedFundamentally.Aggregate(reportText,
                                                            (r, tup) => r + $@"    {tup.Item2.NodeName}
");
                toReport = true;
            }

            if (detailsChanged.Any())
            {
                reportText +=
                    @"The specification(s) for these nodes have changed and they have been updated:-
";
                reportText = detailsChanged.Aggregate(reportText,
                                                      (r, sd) => r + $@"    {sd.NodeName}
");

                toReport = true;
            }

            // Replacement runs before any removal, because the stored indexes are positions in the
            // list as it was before removal.
            foreach (var tup in changedFundamentally)
            {
                SpecDefs[tup.Item1] = tup.Item2;
                // Each non-placeholder scenario gets its own new profile, built by passing the
                // refreshed profile to a constructor of the profile's concrete type. That type
                // needs such a constructor.
                foreach (var s in Scenarios.Where(s => !s.IsADummy))
                    s.SpecProfiles[tup.Item1] =
                        (ISpecProfile) Activator.CreateInstance(tup.Item2.Profile.GetType(), tup.Item2.Profile);
            }

            // Removing from the highest index down keeps the lower indexes valid. For indices [1,
            // 3], item 3 is removed and then item 1. In ascending order, removing 1 first would
            // shift the original item 4 into position 3.
            for (int i = notFoundIndices.Count - 1; i >= 0; i--)
                SpecDefs.RemoveAt(notFoundIndices[i]);
            foreach (var s in Scenarios.Where(s => !s.IsADummy))
                for (int i = notFoundIndices.Count - 1; i >= 0; i--)
                    s.SpecProfiles.RemoveAt(notFoundIndices[i]);

            // Any newly added nodes... 
            foreach (var sd in refreshedScnSet.SpecDefs)
                if (SpecDefs.Find(s => sd.NodeName == s.NodeName) == null)
                {
                    // New nodes are appended, so every existing index in SpecDefs and in each
                    // scenario's SpecProfiles stays aligned.
                    SpecDefs.Add(sd);
                    foreach (var s in Scenarios.Where(s => !s.IsADummy))
                        s.SpecProfiles.Add((ISpecProfile) Activator.CreateInstance(sd.Profile.GetType(), sd.Profile));
                    newNodeSpecs.Add(sd.NodeName);
                }

            if (newNodeSpecs.Any())
            {
                reportText += @"These nodes have been added and their specifications included:-
";
                reportText = newNodeSpecs.Aggregate(reportText, (r, nn) => r + $@"    {nn}
");
                toReport = true;
            }

            if (toReport)
            {
                System.Windows.MessageBox.Show(reportText, @"Opened Scenario Set updates.",
                                               System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                asLoaded = false; // so that a save happens to store this work... 
            }

            return true;
        }
        #endregion

        #region Implement INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Returns "Scenario " followed by one more than the highest number found after that prefix
        /// in scenarioNames. Names that don't parse are skipped. Example: {"Scenario 2", "Scenario
        /// 10", "Master values"} gives "Scenario 11". Gaps are never filled, and an empty set gives
        /// "Scenario 1".
        /// </summary>
        public string GenerateNewScenarioName()
        {
            const string baseName = "Scenario ";
            int highestSoFar = 0;
            foreach (string name in scenarioNames)
            {
                if (!name.StartsWith(baseName))
                    continue;
                if (!int.TryParse(name.Substring(baseName.Length), out int num))
                    continue;
                if (num > highestSoFar)
                    highestSoFar = num;
            }

            return $"{baseName}{highestSoFar + 1}";
        }

        // This method is called by the Set accessor of each property.
        // The CallerMemberName attribute that is applied to the optional propertyName
        // parameter causes the property name of the caller to be substituted as an argument.
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Holds one node's specification. Its quantity defaults to Pressure and its time function to
    /// Constant.
    /// </summary>
    public class SpecDef : ISpecDef
    {
        public SpecificationQuantity SpecificationQuantity { get; set; } = SpecificationQuantity.Pressure;

        public SpecProfileTimeFunction ProfileTimeFunction { get; set; } = SpecProfileTimeFunction.Constant;

        public string NodeName { get; set; }

        public NodeType NodeType { get; set; }

        /// <summary>
        /// Always follows SpecificationQuantity. Values assigned to it are discarded.
        /// </summary>
        public string ProfileQtyDescription
        {
            get => SpecificationQuantity.GetNorrelixDescriptionOrTitle();
            set { }
        }

        public ISpecProfile Profile { get; set; }
        /// <summary>
        /// These three flags are the ones compared and copied across during reconciliation.
        /// </summary>
        public bool HasDesSpec { get; set; }
        public bool HasAnlSpec { get; set; }
        public bool HasTmpSpec { get; set; }
    }
}
