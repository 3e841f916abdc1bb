/*
 * Opens, saves, saves-as and closes scenario sets. Both Open overloads also report through the
 * asLoaded out parameter, and SaveAs returns a string.
 */
using System.Collections.Concurrent;
using System.Dynamic;
using System.Runtime.CompilerServices;
using ScenarioManager.Annotations;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface IPersistenceControl
  {
    IScenarioSet Open(out bool asLoaded);
    IScenarioSet Open(string scnSetFullPath, out bool asLoaded);
    void Save(IScenarioSet scnSet);
    string SaveAs(IScenarioSet scnSet);
    void Close(IScenarioSet scnSet);
  }
}
