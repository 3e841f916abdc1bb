using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface IScenarioSet
  {
    // Basic information about the scenario set

    string Name { get; set; }

    // Master .sdf model (full path)
    string MasterModelPath { get; set; }

    // Model type
    PipenetModule ModelType { get; set; }
    // Scenario set related paths (set at instantiation/file load time)
    string ScnSetFolder { get; set; }
    string ScnSetFileFullPath { get; set; }

    // Scenario set description (user set)
    string Description { get; set; }
    string DescriptionBrief { get; set; }

    // Convenience properties for module type check
    bool IsSteadyStateModel { get; }
    bool IsTransientModel { get; }
    bool InitialiseFromMasterModel();

    Dictionary<SpecificationQuantity, string> UnitXmlForSpcQty { get; }

    // Flow Type
    SpecificationQuantity FlowType { get; set; }


    // The scenarios

    ReadOnlyObservableCollection<IScenario> Scenarios { get; }
    void AddScenario(IScenario scn);
    void InsertScenario(int index, IScenario newScenario);
    void RemoveScenario(IScenario scn);

    List<ISpecDef> SpecDefs { get; set; }

    bool ReconcileOpenedScnSet(ref bool asLoaded);

    event PropertyChangedEventHandler PropertyChanged;

    void AddDummy();
    bool ValidateScenarioName(string name);
    string GenerateNewScenarioName();
  }

}
