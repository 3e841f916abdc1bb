/*
 * Model-specific data access: maps a spec definition to its properties by name, copies and edits a
 * master model into a scenario model, exports scenario models, and supplies related managers.
 */
using System.Collections.Generic;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface IDataManager
  {
    IReadOnlyDictionary<string, System.Reflection.PropertyInfo> GetPropertiesForSpec(ISpecDef spcDef);
    bool CopyAndEditModel(IScenario scn, string scnName, string scnSdf, string mstSdf);
    IResultsMgr ResultsMgr { get; }

    ISpcPrfTemplateSelector DataTemplateSelector { get; }
    IScenarioSet NewScenarioSet { get; }
    IExecutionEngine ExecutionEngine { get; }

    void ExportScenarioModel(IScenario selectedScenario, string sdfFolder, string stemName);
  }
}
