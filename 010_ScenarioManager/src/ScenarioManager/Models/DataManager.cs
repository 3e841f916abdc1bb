/*
 * Reads model files to find which network module they hold and builds a matching scenario set. It
 * also sets or clears the read-only flag on a scenario's model and library files, and exports a
 * scenario model under a new name. The path-based ScenarioSetFactory calls
 * GetModuleTypeFromModelFile, passes the module to the module-based overload, and then records the
 * master path on the new set. The results manager and template selector are static fields, so
 * every DataManager instance shares them.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using ScenarioManager.Infrastructure;
using ScenarioManager.Infrastructure.Interfaces;
using System.IO;
using System.Linq;
using System.Windows;

namespace ScenarioManager.Models
{
  public class DataManager
  {
    #region Fields and Properties

    protected static IResultsMgr _ResultsMgr;
    public IResultsMgr ResultsMgr => _ResultsMgr;

    protected static ISpcPrfTemplateSelector _TemplateSelector;
    public ISpcPrfTemplateSelector DataTemplateSelector => _TemplateSelector;

    /// <summary>
    /// Each read creates a new, empty steady-state set, whatever module the model uses.
    /// </summary>
    public IScenarioSet NewScenarioSet => new ScenarioSetSteadyState();

    public IExecutionEngine ExecutionEngine { get; protected set; }
    #endregion

    // Static constructor
    static DataManager() 
    { // Static constructor
    } // Static constructor

    public DataManager() {}

    public static PipenetModule GetModuleTypeFromModelFile(string modelfile)
    {
      // The XPath takes the first child of Project whose element name starts with "Network-".
      // XDocument.Load throws if the file is missing or is not valid XML.
      XElement nde = XDocument.Load(modelfile).XPathSelectElement("/Project/*[starts-with(name(), 'Network-')]");
      if (nde == null) return PipenetModule.Unknown;
      switch (nde.Name.LocalName)
      {
        case "Network-spray": return PipenetModule.Spray;
        case "Network-standard": return PipenetModule.Standard;
        // A transient network's subtype decides the result: a missing or empty subtype gives
        // Unknown, "spray" gives TransientSpray, and any other value, such as "standard", gives
        // TransientStandard.
        case "Network-transient":
          switch (nde?.Attribute("subtype")?.Value ?? "")
          {
            case "": return PipenetModule.Unknown;
            case "spray": return PipenetModule.TransientSpray;
          }

          return PipenetModule.TransientStandard;
      }

      // Any other Network- element name, for example "Network-foo", falls through to Unknown.
      return PipenetModule.Unknown;
    }

    /// <summary>
    /// The folder's last segment, without its extension, names both files. For example, folder
    /// "C:\Scn\Case1" targets "Case1.sdf" and "Case1.slf" inside it. A file that does not exist is
    /// skipped silently, and the OR and AND-NOT masks leave every other attribute unchanged.
    /// </summary>
    public static void SetScenarioModelReadOnlyState(string scnFldr, bool state)
    {
      string scnStem = Path.GetFileNameWithoutExtension(scnFldr);
      string sdfPath = Path.Combine(scnFldr, string.Format("{0}.sdf", scnStem));
      string slfPath = Path.Combine(scnFldr, string.Format("{0}.slf", scnStem));

      if (state)
      {
        if (File.Exists(sdfPath))
          File.SetAttributes(sdfPath, File.GetAttributes(sdfPath) | FileAttributes.ReadOnly);
        if (File.Exists(slfPath))
          File.SetAttributes(slfPath, File.GetAttributes(slfPath) | FileAttributes.ReadOnly);
        return;
      }

      if (File.Exists(sdfPath))
        File.SetAttributes(sdfPath, File.GetAttributes(sdfPath) & ~FileAttributes.ReadOnly);
      if (File.Exists(slfPath))
        File.SetAttributes(slfPath, File.GetAttributes(slfPath) & ~FileAttributes.ReadOnly);
    }

    /// <summary>
    /// The scenario's generated SDF must already exist. The first User-lib element's file attribute
    /// is pointed at the copied library, and the edited SDF is saved as stemName.sdf next to
    /// stemName.slf.
    /// </summary>
    public void ExportScenarioModel(IScenario scn, string sdfFolder, string stemName)
    {
      // Target SDF path is sdfFolder\stemName.sdf
      // Target SLF path is sdfFolder\stemName.slf

      // Firstly we need to check whether the scenario SDF has been genreated
      string scnMdlSdf = scn.ScenarioModelFullPath;
      if (!File.Exists(scnMdlSdf))
      { // Message
        MessageBox.Show(string.Format("Cannot find the scenario model file '{0}'\nHave you Generated the scenario model files?", 
                                       scnMdlSdf), "SDF file not found", MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
      } // Message

      var sdfXml = XDocument.Load(scnMdlSdf);
      // If the document has no root, the list stays null. Descendants finds User-lib elements at
      // any depth, but only the first one is rewritten.
      var usrLibEles = sdfXml.Root?.Descendants("User-lib").ToList();
      if (usrLibEles == null || !usrLibEles.Any())
      { // Message
        MessageBox.Show("Failed to find 'User-lib' element in scenario SDF file. File may be corrupt.", "SDF file not found", 
                        MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
      } // Message

      string scnSlfPath = scn.ScenarioLibraryFullPath;
      string dstSlfPath = Path.Combine(sdfFolder, stemName + ".slf");

      // Modify User-lib element's file attribute
      usrLibEles[0].SetAttributeValue("file", dstSlfPath);
      // An existing destination library is overwritten.
      File.Copy(scnSlfPath, dstSlfPath, true);

      // Clearing the flag keeps the copy writable even when the source library was marked
      // read-only.
      File.SetAttributes(dstSlfPath, File.GetAttributes(dstSlfPath) & ~FileAttributes.ReadOnly);

      // Save modified SDF to sdfFolder
      sdfXml.Save(Path.Combine(sdfFolder, stemName + ".sdf"));
    }

    /// <summary>
    /// Returns null when the module cannot be determined, before any set is created.
    /// </summary>
    public static IScenarioSet ScenarioSetFactory(string masterModelPath)
    { // ScenarioSetFactory
      PipenetModule mt = GetModuleTypeFromModelFile(masterModelPath);
      if (mt == PipenetModule.Unknown) return null;
      IScenarioSet scnSet = ScenarioSetFactory(mt);
      if (scnSet == null) return null;
      scnSet.MasterModelPath = masterModelPath;
      return scnSet;
    } // ScenarioSetFactory

    /// <summary>
    /// Spray and Standard give a steady-state set, and the two transient modules give a transient
    /// set. ModelType keeps the exact module. Unknown or any other value leaves the result null.
    /// </summary>
    public static IScenarioSet ScenarioSetFactory(PipenetModule mt)
    { // ScenarioSetFactory
      ScenarioSet scnSet = null;
      switch (mt)
      {
        case PipenetModule.Spray:
          scnSet = new ScenarioSetSteadyState { ModelType = mt };
          break;
        case PipenetModule.Standard:
          scnSet = new ScenarioSetSteadyState { ModelType = mt };
          break;
        case PipenetModule.TransientSpray:
          scnSet = new ScenarioSetTransient { ModelType = mt };
          break;
        case PipenetModule.TransientStandard:
          scnSet = new ScenarioSetTransient { ModelType = mt };
          break;
      }
      return scnSet;
    } // ScenarioSetFactory
  }
}
