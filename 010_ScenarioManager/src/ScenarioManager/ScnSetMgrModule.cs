/*
 * Sets up a container once in the constructor, either the one passed in or a new one, and
 * registers the services and dialog windows there. It then opens scenario sets from a master model
 * or from a saved file. Both paths end in activate, which sets the unit scheme and resolves the
 * data manager named after the set's model type. It takes that manager's engine and results
 * manager into the public properties and publishes the set as the active one. Either open returns
 * null without activating anything when no set is obtained.
 */
using Prism.Events;
using Prism.Logging;
using ScenarioManager.Engine;
using ScenarioManager.Infrastructure.Events;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;
using ScenarioManager.Persistence;
using ScenarioManager.ViewModels;
using ScenarioManager.Views;
using Unity;
using Unity.Lifetime;

namespace ScenarioManager
{
  // The module the host (PIPENET Vision) loads: sets up the container with what the module's classes resolve,
  // and opens scenario sets from a master model or a saved .sns file.
  public class ScnSetMgrModule : IModuleScnSetMgr
  {
    public IUnityContainer Container { get; }
    public IExecutionEngine Engine { get; set; }
    public IResultsMgr ResultsManager { get; set; }

    public ScnSetMgrModule(IUnityContainer container = null)
    {
      Container = container ?? new UnityContainer();
      // The container resolves itself as IUnityContainer.
      Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
      Container.RegisterType<ILoggerFacade, BasicLogger>(new ContainerControlledLifetimeManager());
      Container.RegisterType<IDialogService, DialogService.DialogService>(new ContainerControlledLifetimeManager());
      Container.RegisterType<IPersistenceControl, XmlPersistenceControl>();
      // The engine is registered under the full name of DataMgrSteadyStateSpec rather than
      // unnamed, so only a resolve with that name finds it.
      Container.RegisterType<IExecutionEngine, Pnv1ExecutionEngine>(typeof(DataMgrSteadyStateSpec).FullName, new ContainerControlledLifetimeManager());
      // Data managers are named after PipenetModule members, and activate resolves them with
      // ModelType.ToString(), so a model type whose string matches none of these names cannot be
      // resolved. Standard and Spray share a class but are separate named registrations, each with
      // its own singleton.
      Container.RegisterType<IDataManager, DataMgrSteadyStateSpec>(nameof(Infrastructure.PipenetModule.Standard), new ContainerControlledLifetimeManager());
      Container.RegisterType<IDataManager, DataMgrSteadyStateSpec>(nameof(Infrastructure.PipenetModule.Spray), new ContainerControlledLifetimeManager());
      Container.RegisterType<IDataManager, DataMgrTransSpec>(nameof(Infrastructure.PipenetModule.TransientStandard), new ContainerControlledLifetimeManager());
      Container.RegisterType<IDataManager, DataMgrTransSpec>(nameof(Infrastructure.PipenetModule.TransientSpray), new ContainerControlledLifetimeManager());

      // Dialogs are paired as view model to window. Both results view models share ResultsWindow.
      var dlgSvc = Container.Resolve<IDialogService>();
      dlgSvc.Register<NewScenarioSetViewModel, NewScenarioSetWindow>();
      dlgSvc.Register<ExportScenarioModelViewModel, ExportScenarioModelWindow>();
      dlgSvc.Register<ProfilePointEditViewModel, ProfilePointEditWindow>();
      dlgSvc.Register<ShowScnChangesViewModel, ShowScnChangesWindow>();
      dlgSvc.Register<ShowScnSetChangesViewModel, ShowScnSetChangesWindow>();
      dlgSvc.Register<SteadyStateResultsViewModel, ResultsWindow>();
      dlgSvc.Register<TransientResultsViewModel, ResultsWindow>();
      dlgSvc.Register<ExecutingCountDisplayViewModel, ExecutingCountDisplayWindow>();
    }

    public IScenarioSet CreateFromMasterFile(string path)
    {
      var scnSet = DataManager.ScenarioSetFactory(path);
      if (scnSet == null || !scnSet.InitialiseFromMasterModel())
        return null;
      return activate(scnSet);
    }

    public IScenarioSet LoadFromFile(string path)
    {
      var scnSet = Container.Resolve<IPersistenceControl>().Open(path, out _);
      return scnSet == null ? null : activate(scnSet);
    }

    private IScenarioSet activate(IScenarioSet scnSet)
    {
      UnitConversionFactory.SetupActiveUnitScheme(scnSet);
      var dataMgr = Container.Resolve<IDataManager>(scnSet.ModelType.ToString());
      Engine = dataMgr.ExecutionEngine;
      ResultsManager = dataMgr.ResultsMgr;
      // The results manager gets the set before the change is published, so subscribers already
      // find it set.
      ResultsManager.ScenarioSet = scnSet;
      Container.Resolve<IEventAggregator>().GetEvent<ActiveScenarioSetChanged>().Publish(scnSet);
      return scnSet;
    }
  }
}
