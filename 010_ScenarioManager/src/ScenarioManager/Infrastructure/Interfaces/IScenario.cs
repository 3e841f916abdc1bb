/*
 * Per-scenario contract: where its folder and model files live, which spec profiles it applies,
 * its dummy and read-only flags, and the result and message of its last calculation, with change
 * notification through ICheckedNotifyPropertyChanged.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ScenarioManager.Annotations;
using ScenarioManager.Engine;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Interfaces
{
  /// <summary>
  /// Things that make a scenario specific, but mostly hiding away the shell of containment.
  /// </summary>
  public interface IScenario : ICheckedNotifyPropertyChanged
  {
    string Name { get; set; }
    string ScenarioFolder { get; set; }
    string ParentFolder { get; set; }

    string ScenarioTmpFolder { get; }
    // Model pathnames
    string ScenarioModelStem { get; }
    /// <summary>
    /// The engine checks this path and ScenarioLibraryFullPath to decide whether a scenario has
    /// been generated.
    /// </summary>
    string ScenarioModelFullPath { get; }
    string ScenarioLibraryFullPath { get; }
    string ScenarioResPath { get; }
    string ScenarioOutPath { get; }
    string ScenarioXmlPath { get; }
    string ScenarioSrfPath { get; }
    string ScenarioDavPath { get; }

    List<ISpecProfile> SpecProfiles { get; set; }

    InvertableBool IsReadOnly { get; set; }
    /// <summary>
    /// The engine skips dummy scenarios in every generation, run and folder listing.
    /// </summary>
    InvertableBool IsADummy { get; set; }

    IScenarioSet ScenarioSet { get; set; }

    #region Calc Results

    /// <summary>
    /// Generation resets this to StatusNotrun; a run sets it from the batch exit code or to the
    /// engine's own pause or timeout outcome.
    /// </summary>
    CalcExitCode Result { get; set; }
    string Message { get; set; }


    InvertableBool OutFileExists { get; }

    InvertableBool DavFileExists { get; }
    InvertableBool OutOrDavFileExists { get; }
    InvertableBool ResFileExists { get; }

    #endregion
  }
}
