/*
 * Saves scenario sets as XML documents and rebuilds them from such files, showing WPF open and
 * save dialogs and message boxes where the user must choose or be told something. Saving turns the
 * set, its spec defs, their profiles and every non-dummy scenario into nested elements under a
 * scenario-set root, and records the concrete runtime types used. Loading reads that type list
 * first and keeps the resolved types in instance fields. Only then does it convert spec defs and
 * scenarios, which build objects of those types by reflection. Spec defs must be read before
 * scenarios because each scenario's profiles are matched to the spec defs by position, and a dummy
 * scenario is re-added at the end.
 */
using Microsoft.Win32;
using ScenarioManager.Engine;
using ScenarioManager.Infrastructure;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Unity;
using Utils = ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Persistence
{
    /// <summary>
    /// Holds no per-set data beyond the four resolved type fields, which each load overwrites; one
    /// instance therefore handles one load at a time, and the xEleTo readers rely on the types of
    /// the most recent load.
    /// </summary>
    public class XmlPersistenceControl : IPersistenceControl
    {
        #region #Xml classes and members for persisted scn sets#

        //*  Tag  *********  Owner  ********* Alternatives.* Description *****
        const string tagIdentity     = "identity"            ; // Scn set  Mandatory if created
        /// <summary>
        /// These tag strings are the file format shared by the writer and reader below; changing a
        /// value makes files written earlier fall back to the reader's defaults for that item, or
        /// fail to load if it is a structural tag.
        /// </summary>
        const string tagSpecDef      = "ispecdef"            ; // SpcDefs  at lease one per spc def.
        const string tagSpecDefs     = "spec-defs"           ; // Scn set  All spc defs
        const string tagScn          = "iscenario"           ; // Scenario Mandatory one per iScenario
        const string tagScns         = "scenarios"           ; // Scn set  All scenarios                       
        const string tagSpecProfile  = "ispecprofile"        ; // SpecProfile profile for every spcdef element.
        const string tagSpecProfiles = "spec-profiles"       ; // Scns son  one per scn for all profiles.                   
        const string tagScnSet       = "scenario-set"        ; // Doc root Owns everything else.
        const string tagName         = "name"                ; // Scn spc att. Not empty.
        const string tagDesc         = "description"         ; // Scn spc att. Possibly empty.
        const string tagMasterFile   = "master-file-path"    ; // Scn set  Not emtpy if create d but not imported. otherdefault debug.pn3.
        const string tagTypeList     = "type-list"           ; // Scn set  Default use current
        const string tagScnSetTypeName  = "scnset-type-name" ; // Scn set  Default use current type any number of these.
        const string tagScnTypeName     = "scn-type-name"    ; // Scn set ......
        const string tagSpcDefTypeName  = "spcdef-type-name" ; // Scn set ......
        const string tagSpcPrfTypeName  = "spcprf-type-name" ; // Scn set ......
        const string tagNodeName     = "node-name"           ; // SpecDef Not relevant
        const string tagNodeType     = "node-type"           ; // SpecDef Not relevant
        const string tagTimeFn       = "time-fn"             ; // SpecDef Not relevant
        const string tagSpcQty       = "spec-qty"            ; // SpecDef Not relevant
        const string tagIsReadOnly   = "read-only"           ; // Scn spec att. Boolean no set mans false
        const string tagIsADummy     = "a-dummy"             ; // Scn spec att. Boolean no set mans False. True is omitted in XML file
        const string tagPoint        = "pt"                  ; // SpecProfile zero, one or more points for the profile owner.
        const string tagX            = "x"                   ; // Point  Case sens to bind
        const string tagY            = "y"                   ; // Point  Case sens to bind
        const string tagUnit4Qtys    = "unit-for-quantities" ; // Scn set  Default use std calculation unit
        const string tagUnit4Qty     = "unit-for-quantity"   ; // Scn set  ""
        const string tagUnitXmlName  = "unit-xml-name"       ; // Unit for quan.* UnitConvEngine.XmlName for this unit
        const string tagModelTypeAttr = "model-type"         ; // Scn set att. One of Pipenet modules (int).
        const string tagFlowTypeAttr  = "flow-type"          ; // Scn set att. Hp::enum LiquidFlowTypes. Enum current type, any integer.
        const string tagHasDesSpcAttr = "has-des-spec"       ; // SpecDef att. Default False
        const string tagHasAnlSpcAttr = "has-anl-spec"       ; // SpecDef att. Default False
        const string tagHasTmpSpcAttr = "has-tmp-spec"       ; // SpecDef att. Default False
        const string tagResultAttr    = "result"             ; // Scn spc att. As known to engine
        const string tagMessageAttr   = "message"            ; // Scn spc att. May be empty  

        private readonly IEventAggregator eventAggregator;
        private readonly IUnityContainer  container;

        /// <summary>
        /// Concrete types named in the file's type-list, set by createScenarioSetFromFile before
        /// any element is converted; null when the name could not be resolved or the file names
        /// none.
        /// </summary>
        private Type spcPrfType;
        private Type spcDefType;
        private Type scnType;
        private Type scnSetType;
        public XmlPersistenceControl(IEventAggregator ea, IUnityContainer c)
        {
            eventAggregator = ea;
            container = c;
        }


        /// <summary>
        /// asLoaded starts true and is passed by reference to loading and to ReconcileOpenedScnSet,
        /// either of which may clear it.
        /// </summary>
        public IScenarioSet Open(out bool asLoaded)
        {
            asLoaded = true;
            var ofd = new OpenFileDialog
            {
                Filter = "PIPENET Scenario Set files (*.sns)|*.sns|All files (*.*)|*.*",
                CheckFileExists = true,
                Title = "Open Scenario Set"
            };

            // The loop repeats only when the dialog returns a name that does not exist, retitling
            // the dialog so the user sees why it came back; cancelling returns null.
            while (true)
            {
                if (ofd.ShowDialog() != true)
                {
                    return null;
                }
                if (!string.IsNullOrEmpty(ofd.FileName) && File.Exists(ofd.FileName))
                {
                    break;
                }
                ofd.Title = "Invalid file selected. Try again...";
            }

            // Loads with quiet false so a missing, foreign or unresolvable file is explained to
            // the user; null from loading or a false result from reconciling means nothing is
            // opened.
            var scnSet = createScenarioSetFromFile(ofd.FileName, ref asLoaded, false);

            if (scnSet == null || !scnSet.ReconcileOpenedScnSet(ref asLoaded))
            {
                return null;
            }
                
            return scnSet;
        }

        /// <summary>
        /// Same as the dialog version for a known path: messages are still shown, and the set is
        /// returned only if it loads and ReconcileOpenedScnSet returns true.
        /// </summary>
        public IScenarioSet Open(string scnSetFullPath, out bool asLoaded)
        {
            asLoaded = true;
            var scnSet = createScenarioSetFromFile(scnSetFullPath, ref asLoaded, false);
            return scnSet != null && scnSet.ReconcileOpenedScnSet(ref asLoaded) ? scnSet : null;
        }

        /// <summary>
        /// Saves scenario set to file.
        /// </summary>
        /// <param name="scnSet">The scenario set to save to file.</param>
        public void Save(IScenarioSet scnSet)
        {
            if (scnSet == null)
            {
                MessageBox.Show("Cannot save non-existent (null) scenario set!", "Bad save request",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Without a stored path, or when the stored path's folder no longer exists, the user
            // is asked for a location instead, so save is only reached with a target whose folder
            // exists.
            if (string.IsNullOrEmpty(scnSet.ScnSetFileFullPath) ||
                !Directory.Exists(Path.GetDirectoryName(scnSet.ScnSetFileFullPath)))
            {
                SaveAs(scnSet);
                return;
            }

            save(scnSet);
        }

        public string SaveAs(IScenarioSet scnSet)
        {
            if (scnSet == null)
            {
                MessageBox.Show("Cannot save non-existent (null) scenario set!", "Bad save request",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            // The dialog starts from the set's own file when its folder still exists, else from
            // the master model path; e.g. a new set with master model Models\plant.sdf would
            // suggest folder Models and file name plant.
            var fullPath = !string.IsNullOrEmpty(scnSet.ScnSetFileFullPath) &&
                           Directory.Exists(Path.GetDirectoryName(scnSet.ScnSetFileFullPath))
                ? scnSet.ScnSetFileFullPath
                : scnSet.MasterModelPath;
            var initDir = Path.GetDirectoryName(fullPath) ?? "";
            var fileName = Path.GetFileNameWithoutExtension(fullPath) ?? "";

            var sfd = new SaveFileDialog
            {
                Filter = "PIPENET Scenario Set files (*.sns)|*.sns|All files (*.*)|*.*",
                InitialDirectory = initDir,
                FileName = fileName,
                Title = "Save Scenario Set as ..."
            };

            // Cancelling returns null and leaves ScnSetFileFullPath unchanged.
            if (sfd.ShowDialog() != true)
            {
                return null;
            }

            // The chosen path is stored on the set before writing, so save writes there and later
            // Save calls reuse it without a dialog.
            scnSet.ScnSetFileFullPath = sfd.FileName;

            save(scnSet);

            return scnSet.ScnSetFileFullPath;

        }

        /// <summary>
        /// The actual save method used by Save and SaveAs methods to save the scenario set to file.
        /// </summary>
        /// <param name="scnSet">The scenario set to save.</param>
        protected void save(IScenarioSet scnSet)
        {
            // Builds the whole document in memory and writes it in one step at the end, so an
            // exception while building leaves any existing file untouched.
            var doc = new XDocument();
            // Name and description pass through XmlConvert.EncodeName, e.g. a space becomes
            // _x0020_, and createScenarioSetFromFile undoes this with DecodeName; the master path
            // and enum values are written as plain text.
            var root = 
                new XElement(tagScnSet,
                    new XElement(tagIdentity,
                        new XAttribute(tagName        , XmlConvert.EncodeName(scnSet.Name) ?? "Name Not Known")    ,
                        new XAttribute(tagDesc        , XmlConvert.EncodeName(scnSet.Description) ?? "")                                 ,
                        new XAttribute(tagMasterFile  , scnSet.MasterModelPath)                  ,
                        new XAttribute(tagModelTypeAttr, scnSet.ModelType.ToString())            ,
                        new XAttribute(tagFlowTypeAttr , scnSet.FlowType.ToString())             ));
            doc.Add(root);
            // Records the assembly-qualified names of the set's runtime type and of the first
            // scenario, first spec def and its profile. The reader instantiates only these types,
            // so every scenario, spec def and profile in one set is expected to share its first
            // item's type. An empty collection writes Unknown, which the reader tolerates only
            // when the matching elements are absent.
            root.Add(new XElement(tagTypeList,
                                            new XAttribute(tagScnTypeName   , scnSet?.Scenarios.FirstOrDefault()?.GetType()?.AssemblyQualifiedName ?? "Unknown"),
                                            new XAttribute(tagScnSetTypeName, scnSet?.GetType()?.AssemblyQualifiedName ?? "Unknown"  ),
                                            new XAttribute(tagSpcDefTypeName, scnSet?.SpecDefs.FirstOrDefault()?.GetType()?.AssemblyQualifiedName ?? "Unknown"  ),
                                            new XAttribute(tagSpcPrfTypeName, scnSet?.SpecDefs.FirstOrDefault()?.Profile.GetType()?.AssemblyQualifiedName ?? "Unknown")));
            // One entry per key of UnitXmlForSpcQty, pairing the quantity name with the unit's XML
            // name; on load each pair is also pushed into UnitConversionFactory.
            root.Add(new XElement(tagUnit4Qtys,
                    from k in scnSet.UnitXmlForSpcQty.Keys.Cast<SpecificationQuantity>() select unit4QtyToEle(scnSet, k)));
            // Spec defs are written in list order, which matters: each scenario's profiles are
            // read back by position against this list.
            root.Add(new XElement(tagSpecDefs, from isd in scnSet?.SpecDefs select iSpecDefToXEle(isd)));
            // Dummy scenarios are skipped; createScenarioSetFromFile adds one back through
            // AddDummy after loading.
            root.Add(new XElement(tagScns, from iso in scnSet.Scenarios
                                           where !iso.IsADummy.Value
                                           select iScenarioToXEle(iso)));
            // Creates ScnSetFolder if it is missing before writing to ScnSetFileFullPath.
            if (!Directory.Exists(scnSet.ScnSetFolder)) Directory.CreateDirectory(scnSet.ScnSetFolder);
            doc.Save(scnSet.ScnSetFileFullPath);
        }


        /// <summary>
        /// Looks the unit up by the same key, so sq must be one of the dictionary's own keys, as it
        /// is when called from save.
        /// </summary>
        private XElement unit4QtyToEle(IScenarioSet scnSet, SpecificationQuantity sq)
        {
            return new XElement(tagUnit4Qty, new XAttribute(tagSpcQty, sq.ToString()),
                new XAttribute(tagUnitXmlName, scnSet.UnitXmlForSpcQty[sq]));
        }

        /// <summary>
        /// Nothing is held open between calls, since loading and saving read or write the whole
        /// document at once, so closing needs no work here.
        /// </summary>
        public void Close(IScenarioSet scnSet) { }

        #region private save method
        /// <summary>
        /// Flags are written from their nullable values and the result as its enum name, which the
        /// reader parses ignoring case with StatusNotrun as fallback; profiles follow in the order
        /// of iso.SpecProfiles, which must match the set's spec-def order.
        /// </summary>
        private XElement iScenarioToXEle(IScenario iso)
        {
            return new XElement(tagScn,
                                new XAttribute(tagName        , iso.Name)                                      , 
                                new XAttribute(tagIsReadOnly  , iso.IsReadOnly.Value)            , 
                                new XAttribute(tagIsADummy    , iso.IsADummy.Value)              ,
                                new XAttribute(tagResultAttr  , iso.Result)                                    ,
                                new XAttribute(tagMessageAttr , iso.Message)                    ,
                                new XElement(tagSpecProfiles, from isp in iso.SpecProfiles 
                                                              select iSpecProfileToXEle(isp)));
        }

        /// <summary>
        /// Enum members are written by name and read back with EnumValFromXEleAttr defaulting to
        /// Unknown; the spec def's own profile is nested as a single ispecprofile child, which
        /// xEleToISpecDef selects by tag.
        /// </summary>
        private XElement iSpecDefToXEle(ISpecDef isd)
        {
            return new XElement(tagSpecDef                            , 
                                new XAttribute(tagNodeName, isd.NodeName)                      ,
                                new XAttribute(tagNodeType, isd.NodeType)                      ,
                                new XAttribute(tagHasDesSpcAttr, isd.HasDesSpec)               ,
                                new XAttribute(tagHasAnlSpcAttr, isd.HasAnlSpec)               ,
                                new XAttribute(tagHasTmpSpcAttr, isd.HasTmpSpec)               ,
                                new XAttribute(tagTimeFn, isd.ProfileTimeFunction.ToString())  ,
                                new XAttribute(tagSpcQty, isd.SpecificationQuantity.ToString()),
                                iSpecProfileToXEle(isd.Profile));
                             
        }
        #region Generic helper functions
        /// <summary>
        /// Passes non-double values through unchanged; a double for which Utils.IsUnset is true is
        /// written as the text Unset rather than as its number.
        /// </summary>
        private object valueToXAttrValue(PropertyInfo pi, object obj)
        {
            var v = pi.GetValue(obj);
            if(pi.PropertyType != typeof(double)) return v;
            if(!Utils.Utils.IsUnset((double)v)) return v;
            return "Unset";
        }
        #endregion
        /// <summary>
        /// Reflects over the public instance properties declared on ISpecProfile, so each double or
        /// bool property becomes an attribute named exactly after the property, and renaming a
        /// property changes the file format. Points are written as pt child elements with x and y
        /// attributes; a null Points list writes none.
        /// </summary>
        private XElement iSpecProfileToXEle(ISpecProfile isp)
        {
            var result = new XElement(tagSpecProfile);
            var pis = from pi in typeof(ISpecProfile).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                where pi.PropertyType == typeof(double) || pi.PropertyType == typeof(bool) // Excludes Points
                select pi;

            foreach (var p in pis)
            {
                result.Add(new XAttribute(p.Name, valueToXAttrValue(p, isp)));
            }

            if(isp.Points != null) foreach(var pt in isp.Points) result.Add(new XElement(tagPoint, new XAttribute(tagX, pt.X), new XAttribute(tagY, pt.Y)));
            return result;
        }
        #endregion

        #region private open method
        // These methods are about getting from file to real objects.
        private ISpecDef xEleToISpecDef(XElement xele)
        {
            // Needs spcDefType set by createScenarioSetFromFile and a public parameterless
            // constructor; attributes that are absent fall back to the defaults given on each
            // line.
            var result = (ISpecDef) Activator.CreateInstance(spcDefType);
            result.NodeName               = Utils.Utils.StringFromXEleAttr(xele, tagNodeName, "Unkown node name");
            result.NodeType               = Utils.Utils.EnumValFromXEleAttr(xele, tagNodeType, NodeType.Unknown);
            result.HasDesSpec             = Utils.Utils.BoolLiberalFromXEleAttr(xele, tagHasDesSpcAttr, false);
            result.HasAnlSpec             = Utils.Utils.BoolLiberalFromXEleAttr(xele, tagHasAnlSpcAttr, false);
            result.HasTmpSpec             = Utils.Utils.BoolLiberalFromXEleAttr(xele, tagHasTmpSpcAttr, false);
            result.ProfileTimeFunction    = Utils.Utils.EnumValFromXEleAttr(xele, tagTimeFn , SpecProfileTimeFunction.Unknown);
            result.SpecificationQuantity  = Utils.Utils.EnumValFromXEleAttr(xele, tagSpcQty, SpecificationQuantity.Unknown);
            // The profile is built last and receives this spec def as its owner.
            result.Profile                = xEleToISpecProfile(xele.XPathSelectElement($"{tagSpecProfile}"), result);
            return result;
        }

        private ISpecProfile xEleToISpecProfile(XElement xele, ISpecDef specDef)
        {
            // The profile type must have a constructor taking the owning spec def. Only writable
            // double, int and bool properties are read, each from the attribute named after the
            // property; bools use the liberal parser and all others are read as doubles with 0 as
            // the default.
            var result = (ISpecProfile) Activator.CreateInstance(spcPrfType, specDef);
            var pis = from pi in typeof(ISpecProfile).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                where pi.CanWrite && (pi.PropertyType == typeof(double) || pi.PropertyType == typeof(int) || pi.PropertyType == typeof(bool)) // Excludes Points and Type
                select pi;
            foreach (var pr in pis)
            {
                object value = pr.PropertyType == typeof(bool) ? (object)Utils.Utils.BoolLiberalFromXEleAttr(xele, pr.Name) : Utils.Utils.DblFromXEleAttr(xele, pr.Name, 0d);
                pr.SetValue(result, value);
            }

            
            // Descendants collects pt elements at any depth; a profile with no points gets Points
            // null rather than an empty list, so an empty list that was saved comes back as null.
            var ptEles = xele.Descendants(tagPoint).ToArray();
            result.Points = !ptEles.Any() ? null: 
                ptEles.Select(ptEle => new BindablePoint(Utils.Utils.DblFromXEleAttr(ptEle, tagX, 0d), Utils.Utils.DblFromXEleAttr(ptEle, tagY, 0d))).ToList();
            return result;
        }


        private void xEleToIScenario(XElement xele, IScenarioSet scnSet)
        {
            // Needs scnType set and a parameterless constructor; the scenario is linked to scnSet
            // before its profiles are built.
            var scenario     = (IScenario) Activator.CreateInstance(scnType);
            scenario.Name    = Utils.Utils.StringFromXEleAttr(xele,tagName, "");
            scenario.IsReadOnly = Utils.Utils.InvertableBoolFromXEleAttr(xele, tagIsReadOnly, false);
            scenario.IsADummy = Utils.Utils.InvertableBoolFromXEleAttr(xele, tagIsADummy, false);
            scenario.Message = Utils.Utils.StringFromXEleAttr(xele, tagMessageAttr, "");
            scenario.ScenarioSet = scnSet;
            // An unknown or misspelt result name leaves StatusNotrun, since a failed TryParse
            // keeps the default set on the line above; parsing ignores case, so statusnotrun also
            // matches.
            var exCode          = Utils.Utils.StringFromXEleAttr(xele, tagResultAttr, CalcExitCode.StatusNotrun.ToString());
            scenario.Result = CalcExitCode.StatusNotrun; // Default.
            if(Enum.TryParse(exCode, true, out CalcExitCode xResult)) scenario.Result = xResult;
            
            var specProfiles = from ele in xele.XPathSelectElements($"{tagSpecProfiles}/{tagSpecProfile}")
                select ele;
            // Profiles pair with spec defs by position: the i-th profile element gets
            // scnSet.SpecDefs[i] as owner. The counter advances inside the lazy Select, which the
            // List constructor enumerates once, so SpecDefs must already be loaded and hold at
            // least as many entries as the scenario has profiles.
            int i = 0;
            scenario.SpecProfiles = new List<ISpecProfile>(specProfiles.Select(ele => xEleToISpecProfile(ele, scnSet.SpecDefs[i++])));
            scnSet.AddScenario(scenario);
        }
        #endregion
        #endregion

        #region #Supporting methods#
        // This XML serialisation snippet is based on this answer
        // http://stackoverflow.com/questions/8216422/c-sharp-serializing-xelement-using-the-xmlserializer
        public static string SerializeToString<T>(T value)
        {
            // An empty namespace set keeps the serializer from adding its default xmlns:xsi and
            // xmlns:xsd declarations, and the serializer is built for the runtime type so a
            // derived object is serialized with its own members.
            var emptyNamepsaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            var serializer = new XmlSerializer(value.GetType());
            var settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = true
            };

            using (var stream = new StringWriter())
            using (var writer = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(writer, value, emptyNamepsaces);
                return stream.ToString();
            }
        }

        /// <summary>
        /// This creates a full path from the dir for this type of module.
        /// All scenario set files have files that has the same name as the folder they are situated in.
        /// However, scn sets in other locations use it for their distinction, so no-checks on these needed.
        /// </summary>
        private string constructScnSetFpFromItsDir(string scnSetDir)
        {
            // Takes everything after Globals.ScnMgrApplicationDataUser plus one separator as the
            // set name and names the file after it; e.g. a root of Data and a folder Data\Set1
            // give Data\Set1\Set1.xml. scnSetDir must start with that root path.
            var scnSetName = scnSetDir.Substring(1 + Globals.ScnMgrApplicationDataUser.Length);
            return Path.Combine(scnSetDir, scnSetName + ".xml");
        }

        private static Type resolvePersistedType(string typeName, Type expected)
        {
            // A type is accepted only if it resolves, is concrete and implements the expected
            // interface; otherwise null is returned, which the caller treats as unresolvable, so
            // later Activator.CreateInstance calls only ever see such types.
            var t = Type.GetType(typeName);
            return t != null && !t.IsAbstract && expected.IsAssignableFrom(t) ? t : null;
        }

        private IScenarioSet createScnSetFromDir(string scnSetDir, bool quiet=true)
        {
            // The asLoaded result is discarded and quiet defaults to true, so failures here return
            // null without any message.
            bool asLoaded = true;
            string fullPath = constructScnSetFpFromItsDir(scnSetDir);
            return createScenarioSetFromFile(fullPath, ref asLoaded, quiet);
        }



        /// <summary>
        ///     Creates the scn set from file. Using linq2Xml.
        /// </summary>
        /// <param name="scnSetFullPath">The scn set full path.</param>
        /// <param name="quiet">Use quiet == false to show explanations if files not found.</param>
        /// <returns>IScenarioSet.</returns>
        private IScenarioSet createScenarioSetFromFile(string scnSetFullPath, ref bool asLoaded, bool quiet = true)
        {
            // Messages for a missing file, wrong root or unresolved types appear only when quiet
            // is false, whereas a missing identity element returns null silently and an unknown
            // module or missing master file always involves the user.
            if (!File.Exists(scnSetFullPath))
            {
                if (!quiet)
                    MessageBox.Show($"No Scenario Set file found at this location.\n'{scnSetFullPath}",
                        "File not found", MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            var xdoc = XDocument.Load(scnSetFullPath);
            var root = xdoc.Root;
            if (root == null || root.Name != tagScnSet)
            {
                if (!quiet)
                    MessageBox.Show($"This is not a valid Scenario Set file.\n'{scnSetFullPath}", "Wrong file type",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            var identityEle = root.XPathSelectElement($"{tagIdentity}");
            if (identityEle == null) return null;

            // The module name is decoded before parsing; save writes the plain enum name, which
            // decoding leaves as it is. An empty or unrecognised value becomes Unknown and stops
            // the load.
            var modelType = Enum.TryParse(XmlConvert.DecodeName(Utils.Utils.StringFromXEleAttr(identityEle, tagModelTypeAttr, "")), out PipenetModule xMt)
                ? xMt
                : PipenetModule.Unknown;
            if (modelType == PipenetModule.Unknown)
            {
                MessageBox.Show("Unable to identify module for scenario set file", "File not recognised", MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            // All four names are resolved before the check below, so the type fields reflect this
            // file even when it is then rejected.
            var typeListEle = root.XPathSelectElement(tagTypeList);

            var typeStr = Utils.Utils.StringFromXEleAttr(typeListEle, tagSpcPrfTypeName, "");
            spcPrfType = resolvePersistedType(typeStr, typeof(ISpecProfile));
            typeStr = Utils.Utils.StringFromXEleAttr(typeListEle, tagSpcDefTypeName, "");
            spcDefType = resolvePersistedType(typeStr, typeof(ISpecDef));
            typeStr = Utils.Utils.StringFromXEleAttr(typeListEle, tagScnTypeName, "");
            scnType = resolvePersistedType(typeStr, typeof(IScenario));
            typeStr = Utils.Utils.StringFromXEleAttr(typeListEle, tagScnSetTypeName, "");
            scnSetType = resolvePersistedType(typeStr, typeof(IScenarioSet));
            // A set saved with no spec defs (or scenarios) names their types "Unknown": only the types that the file uses must be found
            if (scnSetType == null || scnType == null && root.XPathSelectElements($"{tagScns}/{tagScn}").Any() ||
                (spcPrfType == null || spcDefType == null) && root.XPathSelectElements($"{tagSpecDefs}/{tagSpecDef}").Any())
            {
                // Reached when the set type is missing, or the scenario type is missing while
                // scenario elements exist, or either spec type is missing while spec-def elements
                // exist; && binds tighter than || in the condition above.
                if (!quiet)
                    MessageBox.Show($"This Scenario Set file names types that cannot be found.\n'{scnSetFullPath}", "Wrong file type",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            var result        = (IScenarioSet) Activator.CreateInstance(scnSetType);
            result.ModelType  = modelType;
            // The new set's current flow type is passed as the default, so a missing or unparsable
            // attribute keeps the value its constructor gave.
            result.FlowType   = Utils.Utils.EnumValFromXEleAttr(identityEle, tagFlowTypeAttr, result.FlowType);
            result.Name       = XmlConvert.DecodeName(Utils.Utils.StringFromXEleAttr(identityEle, tagName, "Name not known"));
            result.Description= XmlConvert.DecodeName(Utils.Utils.StringFromXEleAttr(identityEle, tagDesc, "Not described"));
            result.MasterModelPath = Utils.Utils.StringFromXEleAttr(identityEle, tagMasterFile, "Master file not known");
            result.ScnSetFileFullPath = scnSetFullPath;

            // When the master model is gone the user may pick a replacement; declining or
            // cancelling abandons the load, and a replacement clears asLoaded so callers know the
            // set now differs from its file.
            if (!File.Exists(result.MasterModelPath))
            {
                if (MessageBox.Show(
                        $"The program could not find the master model file for scenario set {result.Name}:-\n{result.MasterModelPath}\nWould you like to locate the master model files?",
                        "Master file not found", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                {
                    return null;
                }

                var dirForOld = Path.GetDirectoryName(result.MasterModelPath) ?? "";
                // The dialog opens in the old master folder only if that folder still exists.
                var oldDir    = Directory.Exists(dirForOld) ? dirForOld : "";
                var ofd = new OpenFileDialog {InitialDirectory = oldDir, Filter = "PIPENET files (*.sdf)|*.sdf|All files (*.*)|*.*"};
                if (ofd.ShowDialog() != true)
                {
                    return null;
                }

                result.MasterModelPath = ofd.FileName;
                asLoaded = false;
            }

            var unit4Qtys = from q in root.XPathSelectElements($"{tagUnit4Qtys}/{tagUnit4Qty}")
                select q;

            // Each entry also sets the global conversion unit through UnitConversionFactory, so
            // loading changes unit settings beyond the returned set. A quantity name that does not
            // parse is stored under Unknown, and several such entries overwrite each other, the
            // last one winning.
            foreach (var u in unit4Qtys.ToArray())
            {
                var qtyName = u.Attribute(tagSpcQty)?.Value;
                var unitXmlName = u.Attribute(tagUnitXmlName)?.Value ?? "";
                if (!Enum.TryParse(qtyName, out SpecificationQuantity qty)) qty = SpecificationQuantity.Unknown;
                result.UnitXmlForSpcQty[qty] = unitXmlName;
                UnitConversionFactory.SetConversionUnit(qty,unitXmlName);
            }     
            // Spec Defs
            var specDefEles = from ele in root.XPathSelectElements($"{tagSpecDefs}/{tagSpecDef}") select ele;
            // Spec defs are materialised into a list before any scenario is read, because
            // xEleToIScenario indexes them by position.
            result.SpecDefs = new List<ISpecDef>(specDefEles.Select(xele => xEleToISpecDef(xele)));

            var scenarioEles = from sEle in root.XPathSelectElements($"{tagScns}/{tagScn}") select sEle;
            foreach (var sEle in scenarioEles)
            {
                xEleToIScenario(sEle, result);
            }

            // Restores the dummy scenario that save leaves out of the file.
            result.AddDummy();
            return result;
        }
        #endregion
    }
}
