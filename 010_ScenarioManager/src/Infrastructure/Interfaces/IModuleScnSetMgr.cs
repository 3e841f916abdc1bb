/*
 * Creates scenario sets from a master file or a saved file, and holds the engine and the results
 * manager.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface IModuleScnSetMgr
  {
    IScenarioSet CreateFromMasterFile(string path);
    IScenarioSet LoadFromFile(string path);
    IExecutionEngine Engine { get; set; }
    IResultsMgr ResultsManager { get; set; }
  }
}
