/*
 * Builds a scenario's model file from the master model file. CopyAndEditModel loads the master
 * XML, points the network's user library at the scenario's own .slf, and writes each spec
 * profile's values into the spec elements of the node it belongs to. The write goes through
 * setOrRemoveDblAttribute. Profiles are paired with the scenario set's spec definitions by list
 * index. The first profile that produces any error shows a message and returns false with nothing
 * saved; otherwise the edited XML is saved to the scenario path and the scenario folder is marked
 * read-only. The static tables map SpecProfile property names and per-node-type display labels to
 * reflection info.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using NormeMex.Utility.UnitsBasic;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.TemplateSelectors;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.ResultsMgr;
using Unity;
using System.Globalization;

namespace ScenarioManager.Models {
    public class DataMgrSteadyStateSpec : DataManager, IDataManager {
        /// <summary>
        /// Maps each of seven SpecProfile property names to its reflection info, keyed by the same
        /// name.
        /// </summary>
        private static readonly Dictionary<string, System.Reflection.PropertyInfo> propertyNameToInfo = new Dictionary<string, System.Reflection.PropertyInfo> {
            { "Value1", typeof(SpecProfile).GetProperty("Value1") },
            { "Value2", typeof(SpecProfile).GetProperty("Value2") },
            { "Exponent", typeof(SpecProfile).GetProperty("Exponent") },
            { "StartTime", typeof(SpecProfile).GetProperty("StartTime") },
            { "StopTime", typeof(SpecProfile).GetProperty("StopTime") },
            { "Frequency", typeof(SpecProfile).GetProperty("Frequency") },
            { "PhaseShift", typeof(SpecProfile).GetProperty("PhaseShift") }
        };
        /// <summary>
        /// Gives, per node type, the display labels and the SpecProfile property that holds each
        /// value: analysis specs use Value1/Value2, design specs reuse Exponent/Frequency, and
        /// BothSpec carries all four. This matches where CopyAndEditModel reads each value.
        /// </summary>
        private static readonly Dictionary<NodeType, Dictionary<string, System.Reflection.PropertyInfo>> propertyDispNameToInfo = new Dictionary<NodeType, Dictionary<string, System.Reflection.PropertyInfo>> {
            {NodeType.AnalysisSpec, new Dictionary<string, System.Reflection.PropertyInfo>() {
                 { "Analysis Spec Pressure", typeof(SpecProfile).GetProperty("Value1") },
                 { "Analysis Spec Flowrate", typeof(SpecProfile).GetProperty("Value2") },
               }
            },
            {NodeType.DesignSpec, new Dictionary<string, System.Reflection.PropertyInfo>() {
                 { "Design Spec Pressure", typeof(SpecProfile).GetProperty("Exponent") },
                 { "Design Spec Flowrate", typeof(SpecProfile).GetProperty("Frequency") },
               }
            },
            {NodeType.BothSpec, new Dictionary<string, System.Reflection.PropertyInfo>() {
                 { "Analysis Spec Pressure", typeof(SpecProfile).GetProperty("Value1") },
                 { "Analysis Spec Flowrate", typeof(SpecProfile).GetProperty("Value2") },
                 { "Design Spec Pressure", typeof(SpecProfile).GetProperty("Exponent") },
                 { "Design Spec Flowrate", typeof(SpecProfile).GetProperty("Frequency") },
               }
            }
        };

        /// <summary>
        /// Child element names looked up under a Node element; each one is edited only when the
        /// matching HasAnlSpec/HasDesSpec/HasTmpSpec flag is set.
        /// </summary>
        private const string anlSpecTag = "Calculation-spec";
        private const string desSpecTag = "Design-spec";
        private const string tmpSpecTag = "Temperature-spec";

        public bool CopyAndEditModel(IScenario scn, string scnName, string scnSdf, string mstSdf) {
            XDocument scnXml = XDocument.Load(mstSdf);
            // Spray models keep their network under a different root child, so every later path
            // starts from this element name.
            string networkEleName = scn.ScenarioSet.ModelType == Infrastructure.PipenetModule.Spray ? "Network-spray" : "Network-standard";
            // Point the user network to the scenario user library
            scnXml.Root.SetEleAttributeSafe($"{networkEleName}/Libraries/User-lib", "file", scnName + ".slf", null, null);
            string errors = "";
            // If Root or Nodes is missing this is null, and the null-conditional lookup below then
            // reports every node as not found instead of throwing.
            XElement nodesEle = scnXml.Root?.XPathSelectElement($"{networkEleName}/Nodes");
            for(int i = 0; i < scn.SpecProfiles.Count; i++) {
                var profileForNode = scn.SpecProfiles[i];
                // SpecDefs is indexed with the profile's position, so the two lists must be in the
                // same order and SpecDefs must be at least as long as SpecProfiles.
                var specInfo = scn.ScenarioSet.SpecDefs[i];
                var nodeLbl = specInfo.NodeName;
                XElement nodeEle = nodesEle?.XPathSelectElement($"Node[@label = '{nodeLbl}']");
                if (nodeEle == null) {
                    errors += $"Node \"{nodeLbl}\" could not be found";
                }
                else {
                    if(specInfo.HasAnlSpec) {
                        XElement anlSpecEle = nodeEle.XPathSelectElement(anlSpecTag);
                        if(anlSpecEle == null) {
                            errors += $"Analysis spec not found for Node \"{nodeLbl}\"";
                        }
                        else {
                            setOrRemoveDblAttribute(anlSpecEle, "pressure", profileForNode.Value1);
                            setOrRemoveDblAttribute(anlSpecEle, "flow", profileForNode.Value2);
                        }
                    }
                    if (specInfo.HasDesSpec) {
                        XElement desSpecEle = nodeEle.XPathSelectElement(desSpecTag);
                        if (desSpecEle == null) {
                            errors += $"Design spec not found for Node \"{nodeLbl}\"";
                        }
                        else {
                            setOrRemoveDblAttribute(desSpecEle, "pressure", profileForNode.Exponent);
                            setOrRemoveDblAttribute(desSpecEle, "flow", profileForNode.Frequency);
                        }
                    }
                    if (specInfo.HasTmpSpec) {
                        XElement tmpSpecEle = nodeEle.XPathSelectElement(tmpSpecTag);
                        if (tmpSpecEle == null) {
                            errors += $"Temperature spec not found for Node \"{nodeLbl}\"";
                        }
                        else {
                            setOrRemoveDblAttribute(tmpSpecEle, "temperature", profileForNode.PhaseShift);
                        }
                    }
                }
                // The check sits inside the loop, so processing stops at the first profile that
                // added an error, and the message lists only that profile's errors.
                if(errors != "") {
                    MessageBox.Show(errors + $" in the master model." + "\nThis suggests that the master model has been changed since the scenario set was defined. Please update the scenario set definition.");
                    return false;
                }
            }
            // Reached only when every profile was applied, so a partly edited model is never
            // written.
            scnXml.Save(scnSdf);
            SetScenarioModelReadOnlyState(scn.ScenarioFolder, true);
            return true;
        }

        /// <summary>
        /// An unset value removes the attribute rather than keeping whatever the master model held.
        /// Set values are written with the invariant culture, so 2.5 is stored as "2.5" whatever
        /// the machine's locale.
        /// </summary>
        private static void setOrRemoveDblAttribute(XElement ele, string attrName, double attrValue) {
            if(Utils.IsUnset(attrValue)) {
                ele.Attribute(attrName)?.Remove();
            }
            else {
                ele.SetAttributeValue(attrName, attrValue.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Looks up the label-to-property map for the definition's node type; a node type other
        /// than the three keys throws KeyNotFoundException.
        /// </summary>
        public IReadOnlyDictionary<string, System.Reflection.PropertyInfo> GetPropertiesForSpec(ISpecDef spcDef) {
            return propertyDispNameToInfo[spcDef.NodeType];
        }

        public DataMgrSteadyStateSpec(IUnityContainer c, IDialogService ds) {
            // The execution engine is resolved by a name registration equal to this class's full
            // name. The results manager is handed this instance.
            ExecutionEngine = c.Resolve<IExecutionEngine>(typeof(DataMgrSteadyStateSpec).FullName);
            _ResultsMgr = new ResultsMgrSteadyState(ds, this);
            _TemplateSelector = new SpcTemplateSelectorSteadyState();
        }
    }
}
