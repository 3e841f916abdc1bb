/*
 * Builds per-scenario transient model files from a master XML model, and maps transient spec
 * profiles between XML elements and SpecProfile objects. CopyAndEditModel loads the master, points
 * its output files at the scenario name, and writes each profile into its node's Specification
 * element through setSpecEleFromTransProfile. It then saves the copy and sets the folder's
 * read-only state. GetTransProfileFromSpecEle does the reading direction. GetPropertiesForSpec and
 * GetPropPrefix use static tables linking each time function to display names and PropertyInfo
 * objects, with a lazily built cache shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;

using Unity;
using NormeMex.Utility.UnitsBasic;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.TemplateSelectors;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.ResultsMgr;


namespace ScenarioManager.Models
{
    /// <summary>
    /// The constructor wires a transient results manager and template selector. The static tables
    /// below are shared by every instance, including the display-name cache that
    /// GetPropertiesForSpec fills.
    /// </summary>
    public class DataMgrTransSpec : DataManager, IDataManager
    {
        #region Class data and constructor

        // A transient specification is defined by a specification profile with a time-function type and
        // a number of parameters. The following dictionaries map each time-function type to the display
        // names of its parameters, and each parameter name to the corresponding SpecProfile property.
        // The property names used here must match the property names in the SpecProfile class.

        private static readonly Dictionary<SpecProfileTimeFunction, Dictionary<string, string>>
            timeFnToPropertyNames = new Dictionary<SpecProfileTimeFunction, Dictionary<string, string>>
            {
                {
                    SpecProfileTimeFunction.Constant, new Dictionary<string, string>
                    {
                        {"Value1", "Constant"}
                    }
                },
                {
                    SpecProfileTimeFunction.PowerRamp, new Dictionary<string, string>
                    {
                        {"Value1", "Start value"},
                        {"Value2", "Stop value"},
                        {"Exponent", "Exponent"},
                        {"StartTime", "Start time"},
                        {"StopTime", "Stop time"}
                    }
                },
                {
                    SpecProfileTimeFunction.SineWave, new Dictionary<string, string>
                    {
                        {"Value1", "Constant"},
                        {"Value2", "Amplitude"},
                        {"Frequency", "Frequency"},
                        {"PhaseShift", "Constant phase shift"}
                    }
                },
                {
                    SpecProfileTimeFunction.DampedSineWave, new Dictionary<string, string>
                    {
                        {"Value1", "Constant"},
                        {"Value2", "Amplitude"},
                        {"Exponent", "Decay constant"},
                        {"Frequency", "Frequency"},
                        {"PhaseShift", "Constant phase shift"}
                    }
                },
                {
                    SpecProfileTimeFunction.Exponential, new Dictionary<string, string>
                    {
                        {"Value1", "Constant"},
                        {"Value2", "Amplitude"},
                        {"Exponent", "Growth constant"},
                    }
                },
                {
                    SpecProfileTimeFunction.AsymmetricPulse, new Dictionary<string, string>
                    {
                        {"Value1", "Start value"},
                        {"Value2", "Stop value"},
                        {"Exponent", "Value during pulse"},
                        {"StartTime", "Start time"},
                        {"StopTime", "Stop time"}
                    }
                }
            };

        /// <summary>
        /// Keys serve both as the lookup names used in timeFnToPropertyNames and as SpecProfile
        /// property names. GetProperty yields null for a name SpecProfile lacks, and that null
        /// would be handed out by GetPropertiesForSpec rather than failing here.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo>
            propertyNameToInfo = new Dictionary<string, PropertyInfo>
            {
                {"Value1", typeof(SpecProfile).GetProperty("Value1")},
                {"Value2", typeof(SpecProfile).GetProperty("Value2")},
                {"Exponent", typeof(SpecProfile).GetProperty("Exponent")},
                {"StartTime", typeof(SpecProfile).GetProperty("StartTime")},
                {"StopTime", typeof(SpecProfile).GetProperty("StopTime")},
                {"Frequency", typeof(SpecProfile).GetProperty("Frequency")},
                {"PhaseShift", typeof(SpecProfile).GetProperty("PhaseShift")}
            };

        // PropertyDispNameToInfo caches, per time-function type, a dictionary where all keys are the
        // display names and all values are the corresponding PropertyInfo objects. This
        // leads to some duplication but is quicker to look up.

        private static readonly Dictionary<SpecProfileTimeFunction, Dictionary<string, PropertyInfo>>
            PropertyDispNameToInfo =
                new Dictionary<SpecProfileTimeFunction, Dictionary<string, PropertyInfo>>();

        public DataMgrTransSpec(IUnityContainer c, IDialogService ds)
        {
            // The engine is resolved from the container under the name
            // typeof(DataMgrSteadyStateSpec).FullName, so this manager gets whatever instance is
            // registered under that name.
            ExecutionEngine = c.Resolve<IExecutionEngine>(typeof(DataMgrSteadyStateSpec).FullName);

            // The results manager receives this data manager as its second argument.
            _ResultsMgr = new ResultsMgrTransient(ds, this);
            _TemplateSelector = new SpcTemplateSelectorTransient();
        }
        #endregion

        #region Methods

        // Create the scenario model. It's created by copying the specification master model (mstSdf)
        // and then updating all spec definitions and calc options.
        
        // Note we also need to modify options for which files are generated (Network-transient/Libraries/User-lib)
        // (Network-transient/Calc-options/Graphical-output), (Network-transient/Calc-options/Output-files/Output),
        // (Network-transient/Calc-options/Output-files/Forces-file).
     
        public bool CopyAndEditModel(IScenario scn, string scnName, string scnSdf, string mstSdf)
        {
            // Returns false without writing scnSdf when any profile's node has no Specification
            // element in the master. Otherwise it saves the edited copy to scnSdf and then sets
            // the scenario folder's read-only state. All edits happen on the in-memory XDocument,
            // so a failed match leaves scnSdf unwritten by this call. For scnName "Case1", the
            // output settings point at Case1.slf, Case1.res and Case1.out, with Case1.xml as the
            // results file and Case1.frc as the forces file.
            var xmlDoc = XDocument.Load(mstSdf);

            // Set calc options that governs output files (the result files we read back into)
            // .. firtst the .slf file (Settings-library File)
            xmlDoc.Root.SetEleAttributeSafe("Network-transient/Libraries/User-lib", "file", scnName + ".slf");
            // .. then the .res file (Graphical output-files (use '.res' as extension when listing them))
            xmlDoc.Root.SetEleAttributeSafe("Network-transient/Calc-options/Graphical-output", "file", scnName + ".res");
            // .. then the .out file (Data output) and the .xml results file
            xmlDoc.Root.SetEleAttributeSafe("Network-transient/Calc-options/Output-files/Output", "file", scnName + ".out", "results-file", scnName + ".xml");
            // .. then the .frc file ("Force output-file")
            xmlDoc.Root.SetEleAttributeSafe("Network-transient/Calc-options//Output-files/Forces-file", "file", scnName + ".frc");

            // Now go through all nodes in the scenario, find their corresponding spec definition element
            // (based on node name) in the scenario model, and set it properly to what's found in the scenario's
            // spec definition.
            var nodesEle = xmlDoc.Root?.XPathSelectElement("Network-transient/Nodes");

            // Profiles are applied in list order. If two profiles name the same node and node
            // type, the later one's values overwrite the earlier one's.
            foreach (var sp in scn.SpecProfiles)
            {
                // Flow nodes are matched among Node elements and every other node type among
                // Information-node elements, both by their label attribute.
                var elementName
                    = sp.NodeType == NodeType.Flow
                        ? "Node"
                        : "Information-node";

                // Takes the first Specification child across all elements with a matching label. A
                // missing Nodes element makes nodesEle null, and the null-conditional chain then
                // yields null, which lands in the not-found branch.
                var specEle = nodesEle?.Elements(elementName)
                    .Where(e => (string)e.Attribute("label") == sp.NodeName)
                    .Elements("Specification")
                    .FirstOrDefault();
                if (specEle == null)
                {
                    // The error message should be ok ...
                    MessageBox.Show(
                        string.Format("Specification (for node {0}) was not found in the master model.", sp.NodeName)
                        + "\nThis suggests that the master model has been changed since the scenario set \nwas defined. Please update the scenario set definition.");
                    return false;
                }

                // Mutates specEle in place inside xmlDoc, so the changes are written by the Save
                // below.
                setSpecEleFromTransProfile(sp, specEle);
            }

            xmlDoc.Save(scnSdf);
            SetScenarioModelReadOnlyState(scn.ScenarioFolder, true);
            return true;
        }

        /// <summary>
        /// Returns the display-name-to-property map for the definition's time function, building
        /// and caching it on first request. For PowerRamp the result maps "Start value" to Value1
        /// and "Stop value" to Value2, and maps "Exponent", "Start time" and "Stop time" to their
        /// properties. A time function without a timeFnToPropertyNames entry, such as LinearX,
        /// StepX, CubicX or Unknown, makes the indexer below throw KeyNotFoundException.
        /// </summary>
        public IReadOnlyDictionary<string, PropertyInfo> GetPropertiesForSpec(ISpecDef spcDef)
        {
            // Get properties based on profile function
            var timeFn = spcDef.ProfileTimeFunction;

            // The cache is static, so every later caller for this time function gets the same
            // dictionary object back.
            if (PropertyDispNameToInfo.ContainsKey(timeFn))
                return PropertyDispNameToInfo[timeFn];

            var propsForTimeFn = new Dictionary<string, PropertyInfo>();
            var propNames = timeFnToPropertyNames[timeFn];

            // Inverts each pair of the table. For Constant, the single entry Value1 to "Constant"
            // becomes "Constant" mapped to Value1's PropertyInfo.
            foreach (var key in propNames.Keys)
                propsForTimeFn[propNames[key]] = propertyNameToInfo[key];

            // Remember this for next time
            PropertyDispNameToInfo[timeFn] = propsForTimeFn;

            return propsForTimeFn;
        }

        /// <summary>
        /// Looks up a property's display name for a time function, keyed by the SpecProfile
        /// property name. For SineWave, "PhaseShift" gives "Constant phase shift", and "StartTime"
        /// gives an empty string. A time function missing from the table returns a message naming
        /// the unsupported type instead of a display name.
        /// </summary>
        public static string GetPropPrefix(SpecProfileTimeFunction timeFn, string propName)
        {
            if (!timeFnToPropertyNames.ContainsKey(timeFn))
                return $"Unsupported specification profile type '{timeFn}'";

            var propNames = timeFnToPropertyNames[timeFn];

            return propNames.ContainsKey(propName) ? propNames[propName] : string.Empty;
        }


        /// <summary>
        /// Writes a profile's values as attributes of the function element inside the Specification
        /// element. Only attributes change: the function element keeps the name it had in the
        /// master model. A time function without a case here, such as Unknown, leaves the element
        /// untouched.
        /// </summary>
        void setSpecEleFromTransProfile(ISpecProfile spcProf, XElement spcDefEle)
        {
            // Requires the first child node to be an element: a leading comment node would make
            // the cast throw, and an empty Specification gives null, which fails at the first
            // SetAttributeValue.
            var specChildEle = (XElement)spcDefEle.FirstNode;
            
            switch (spcProf.ProfileTimeFunction)
            {
                case SpecProfileTimeFunction.PowerRamp:
                    specChildEle.SetAttributeValue("start-value",   spcProf.Value1);
                    specChildEle.SetAttributeValue("stop-value",    spcProf.Value2);
                    specChildEle.SetAttributeValue("exponent",      spcProf.Exponent);
                    specChildEle.SetAttributeValue("start-time",    spcProf.StartTime);
                    specChildEle.SetAttributeValue("stop-time",     spcProf.StopTime);
                    break;
                    
                // The during-pulse level is kept in the Exponent property and written to the
                // "value" attribute, matching the "Value during pulse" label in the table.
                case SpecProfileTimeFunction.AsymmetricPulse:
                    specChildEle.SetAttributeValue("start-value", spcProf.Value1);
                    specChildEle.SetAttributeValue("stop-value", spcProf.Value2);
                    specChildEle.SetAttributeValue("value", spcProf.Exponent);
                    specChildEle.SetAttributeValue("start-time", spcProf.StartTime);
                    specChildEle.SetAttributeValue("stop-time", spcProf.StopTime);
                    break;
                    
                case SpecProfileTimeFunction.DampedSineWave:
                    specChildEle.SetAttributeValue("constant", spcProf.Value1);
                    specChildEle.SetAttributeValue("amplitude", spcProf.Value2);
                    specChildEle.SetAttributeValue("decay", spcProf.Exponent);
                    specChildEle.SetAttributeValue("frequency", spcProf.Frequency);
                    specChildEle.SetAttributeValue("time-lag", spcProf.PhaseShift);
                    break;
                    
                case SpecProfileTimeFunction.SineWave:
                    specChildEle.SetAttributeValue("constant",      spcProf.Value1);
                    specChildEle.SetAttributeValue("amplitude",    spcProf.Value2);
                    specChildEle.SetAttributeValue("frequency",     spcProf.Frequency);
                    specChildEle.SetAttributeValue("time-lag",      spcProf.PhaseShift);
                    break;
                    
                case SpecProfileTimeFunction.Exponential:
                    specChildEle.SetAttributeValue("constant",      spcProf.Value1);
                    specChildEle.SetAttributeValue("amplitude",     spcProf.Value2);
                    specChildEle.SetAttributeValue("growth",        spcProf.Exponent);
                    break;

                case SpecProfileTimeFunction.Constant:
                    specChildEle.SetAttributeValue("constant", spcProf.Value1);
                    break;

                // The three point-list functions share one element layout. Repeat becomes 1 or 0,
                // and existing Point descendants are removed first, so the user's points replace
                // those from the master rather than being appended to them.
                case SpecProfileTimeFunction.LinearX:
                case SpecProfileTimeFunction.StepX:
                case SpecProfileTimeFunction.CubicX:
                    specChildEle.SetAttributeValue("repeat", spcProf.Repeat ? 1 : 0);
                    specChildEle.Descendants("Point").Remove();

                    foreach (var pt in spcProf.Points)
                    {
                        // Use in this order as the user defines the XY coordinates in the given sequence.
                        specChildEle.Add(new XElement("Point", new XAttribute("x", pt.X), new XAttribute("y", pt.Y)));
                    }

                    break;
            }
        }

        // Reverse method of setSpecEleFromTransProfile. Read information from the spec definition element
        // and create a specification profile with the associated property values.

        public static void GetTransProfileFromSpecEle(SpecDef spcDef, XElement spcEle)
        {
            // Reads the first child element of the Specification element, or the Specification
            // element itself when it has no children, and picks the time function from that
            // element's local name. Both spcDef.ProfileTimeFunction and spcDef.Profile are
            // overwritten even for an unrecognised name, which yields Unknown and a freshly
            // constructed profile.
            var specChildEle = spcEle.Elements().FirstOrDefault() ?? spcEle;

            var prof = new SpecProfile(spcDef);

            // Element names map as follows: Ramp to PowerRamp, Asymmetric to AsymmetricPulse,
            // Damped-sine to DampedSineWave and Sine to SineWave; Exponential and Constant map to
            // themselves, and Profile to one of the point-list types.
            switch (specChildEle.Name.LocalName)
            {
                case "Ramp":                
                    prof.Value1 = specChildEle.DblFromXEleAttr("start-value",    0);                    
                    prof.Value2 = specChildEle.DblFromXEleAttr("stop-value",     0);                    
                    prof.Exponent = specChildEle.DblFromXEleAttr("exponent",       0);                    
                    prof.StartTime = specChildEle.DblFromXEleAttr("start-time",     0);                    
                    prof.StopTime = specChildEle.DblFromXEleAttr("stop-time",      0);                    
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.PowerRamp;
                    break;
               
                case "Asymmetric":
                    prof.Value1 = specChildEle.DblFromXEleAttr("start-value",    0);
                    prof.Value2 = specChildEle.DblFromXEleAttr("stop-value",     0);
                    prof.Exponent = specChildEle.DblFromXEleAttr("value",          0);
                    prof.StartTime = specChildEle.DblFromXEleAttr("start-time",     0);
                    prof.StopTime = specChildEle.DblFromXEleAttr("stop-time",      0);
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.AsymmetricPulse;
                    break;
                  
                case "Damped-sine":
                    prof.Value1 = specChildEle.DblFromXEleAttr("constant",       0);
                    prof.Value2 = specChildEle.DblFromXEleAttr("amplitude",       0);
                    prof.Exponent = specChildEle.DblFromXEleAttr("decay",          0);
                    prof.Frequency = specChildEle.DblFromXEleAttr("frequency",      0);
                    prof.PhaseShift = specChildEle.DblFromXEleAttr("time-lag",       0);
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.DampedSineWave;
                    break;

                case "Sine":
                    prof.Value1 = specChildEle.DblFromXEleAttr("constant",        0);
                    prof.Value2 = specChildEle.DblFromXEleAttr("amplitude",        0);
                    prof.Frequency = specChildEle.DblFromXEleAttr("frequency",       0);
                    prof.PhaseShift = specChildEle.DblFromXEleAttr("time-lag",        0);
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.SineWave;
                    break;
                    
                case "Exponential":
                    prof.Value1 = specChildEle.DblFromXEleAttr("constant",    0.0);
                    prof.Value2 = specChildEle.DblFromXEleAttr("amplitude",   0.0);
                    prof.Exponent = specChildEle.DblFromXEleAttr("growth",     0.0);
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.Exponential;
                    break;
               
                case "Constant":
                    prof.Value1 = specChildEle.DblFromXEleAttr("constant",      0.0);
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.Constant;
                    break;

                case "Profile":
                    prof.Repeat = specChildEle.BoolLiberalFromXEleAttr("repeat", false);

                    var profileType = specChildEle.StringFromXEleAttr("type", "");

                    // Any type value other than "step" or "cubic", for example "linear", falls
                    // back to LinearX.
                    switch (profileType)
                    {
                        case "step":
                            spcDef.ProfileTimeFunction = SpecProfileTimeFunction.StepX;
                            break;
                        case "cubic":
                            spcDef.ProfileTimeFunction = SpecProfileTimeFunction.CubicX;
                            break;
                        default:
                            spcDef.ProfileTimeFunction = SpecProfileTimeFunction.LinearX;
                            break;
                    }

                    // Only direct child Point elements count, kept in document order, which is the
                    // XY sequence the user defined. Each becomes a new BindablePoint.
                    prof.Points = specChildEle
                        .Elements().Where(e => e.Name == "Point")
                        .Select(e =>
                        {
                            var x = e.DblFromXEleAttr("x");
                            var y = e.DblFromXEleAttr("y");
                            return new BindablePoint(x, y);
                        }).ToList();

                    break;

                default:
                    spcDef.ProfileTimeFunction = SpecProfileTimeFunction.Unknown;
                    break;
            }

            // Assigned after the switch, so a read that throws leaves spcDef.Profile as it was.
            spcDef.Profile = prof;
        }

        #endregion
    }
}
