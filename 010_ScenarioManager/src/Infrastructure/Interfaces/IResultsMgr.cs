/*
 * Holds a scenario set and its ResultsAvailable flag, with change notification;
 * MartialResultsFiles and ShowCompareResults each return a bool.
 */
using System.ComponentModel;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface IResultsMgr
  {
    IScenarioSet ScenarioSet { get; set; }
    bool MartialResultsFiles();
    bool ShowCompareResults();
    bool ResultsAvailable { get; set; }
    event PropertyChangedEventHandler PropertyChanged;
  }
}
