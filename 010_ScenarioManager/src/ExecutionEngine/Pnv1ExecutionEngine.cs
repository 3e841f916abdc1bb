/*
 * Drives PIPENET batch calculations for every non-dummy scenario in the active scenario set and
 * tracks progress in State. Assigning ScenarioSet, directly or through the
 * ActiveScenarioSetChanged event, resolves the module's data manager and computes the initial
 * state. Generate then copies the master model into each scenario folder. Run clears old results
 * and launches one batch process per scenario in parallel. Running processes sit in a static map
 * shared by all engine instances, so Stop and PurgeActiveProcesses can kill them while Run is
 * still waiting. Every State assignment is published as EngineStateChange, and each change in the
 * running count as ExecutingCountChange.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Prism.Events;
using Prism.Logging;
using ScenarioManager.Annotations;
using ScenarioManager.Infrastructure;
using ScenarioManager.Infrastructure.Events;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;
using Unity;

namespace ScenarioManager.Engine
{
    public class Pnv1ExecutionEngine : IExecutionEngine, INotifyPropertyChanged
    {
        /// <summary>
        /// The subscription assigns through the ScenarioSet property, not the field, so each
        /// published set goes through the setter's path derivation, data manager lookup and state
        /// calculation.
        /// </summary>
        public Pnv1ExecutionEngine(IDialogService ds, IEventAggregator ea, ILoggerFacade ilf, IUnityContainer c)
        {
            dlgSvc = ds;
            logger = ilf;
            container = c;
            this.eventAggregator = ea;

      this.eventAggregator.GetEvent<ActiveScenarioSetChanged>().Subscribe(ss => { ScenarioSet = ss; });
    }

    private readonly IEventAggregator eventAggregator;

    private readonly ILoggerFacade logger;
    private readonly IUnityContainer container;

    private readonly IDialogService dlgSvc;

    /// <summary>
    /// Resolved by the set's module name; for example, a ModelType of Standard resolves the
    /// registration named "Standard". Generate depends on it, so a non-null ScenarioSet must be
    /// assigned first.
    /// </summary>
    private IDataManager dataMgr;

    private IScenarioSet _ScenarioSet;
    private EngineState _State;

    /// <summary>
    /// Master model and library paths; both are empty strings while no scenario set is assigned.
    /// </summary>
    private string mstSdf;
    private string mstSlf;

    // Maximum time allowed for a single batch calculation (48 hours)
    private const int CalcProcessTimeout = 172800000;

    // Final set of process-related values
    private static readonly ConcurrentDictionary<Process, int> activeProcesses = 
                                                                  new ConcurrentDictionary<Process, int>();
    /// <summary>
    /// File names looked for in a scenario's tmp folder after its batch run; each one found is
    /// copied beside the scenario model under the same extension.
    /// </summary>
    private static readonly string[] tmpFilesToCopy = new[] {"temp.out", "temp.res", "temp.DAV"};

    public EngineState State
    {
      get => _State;
      // There is no equality check: assigning the current value still raises PropertyChanged and
      // publishes an EngineStateChange whose old and new states are equal.
      set
      {
        var oldState = _State;

        _State = value;

        onPropertyChanged();
        raiseStateChanged(oldState, value);
      }
    }

    #region State event

    private void  raiseStateChanged(EngineState oldState, EngineState newState)
    {
      var ea = new EngineStateChangeArgs() {OldState = oldState, NewState = newState};
      eventAggregator.GetEvent<EngineStateChange>().Publish(ea);
    }
    #endregion

    public IScenarioSet ScenarioSet
    {
      get => _ScenarioSet;
      set
      {
        // Reassigning the same instance does nothing: no state is recomputed and no notification
        // is raised.
        if (!ReferenceEquals(value, _ScenarioSet))
        {
          _ScenarioSet = value;
          if (_ScenarioSet == null)
          {
            State = EngineState.Unknown;
            mstSdf = "";
            mstSlf = "";
          }
          else
          {
            mstSdf = _ScenarioSet.MasterModelPath;
            // The .slf path replaces the last three characters of the .sdf path, so
            // C:\Models\plant.sdf becomes C:\Models\plant.slf.
            mstSlf = mstSdf.Substring(0, _ScenarioSet.MasterModelPath.Length-3) + "slf";
            dataMgr = container.Resolve<IDataManager>(_ScenarioSet.ModelType.ToString());
            setInitialState();
          }
          onPropertyChanged();
        }
      }
    }

    /// <summary>
    /// Gives GenerationComplete only when every non-dummy scenario has both its model and its
    /// library on disk; one missing file in any scenario gives Ungenerated. A set with no non-dummy
    /// scenarios counts as GenerationComplete.
    /// </summary>
    private void setInitialState()
    {
      var newState = EngineState.GenerationComplete;
      if (_ScenarioSet.Scenarios.Where(sno => !(bool)sno.IsADummy)
                                .Any(scn => !modelExists(scn.ScenarioModelFullPath, scn.ScenarioLibraryFullPath)))
      {
        newState = EngineState.Ungenerated;
      }
      State = newState;
    }
    
    public void Generate()
    {
      // Missing master files stop generation before any folder is created or removed.
      if (!modelExists(mstSdf, mstSlf))
      {
        MessageBox.Show(
          $"Master model .sdf and/or .slf not found - '{mstSdf}'\nScenario generation is not possible.",
          "Master model not found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        State = EngineState.Ungenerated;
        return;
      }

      State = EngineState.Generating;

      Directory.CreateDirectory(_ScenarioSet.ScnSetFolder);
      // Clean up any left-overs
      removeScenarioFolders();
      // Each scenario is reset to StatusNotrun with an empty message, gets its folder and a fresh
      // copy of the master library, and then has its model written by the data manager. A failure
      // is queued for ErrorMessages and does not stop the other scenarios.
      Parallel.ForEach(_ScenarioSet.Scenarios.Where(sno => !(bool)sno.IsADummy),
                       scn =>
                       {
                         scn.Result = CalcExitCode.StatusNotrun;
                         scn.Message = "";
                         try
                         {
                               Directory.CreateDirectory(scn.ScenarioFolder);
                               File.Copy(mstSlf, scn.ScenarioLibraryFullPath, true);
                               copyAndEditModel(scn, scn.Name.GetSafeFilePath(), scn.ScenarioModelFullPath);
                         }
                         catch (Exception ex)
                         {
                           runMessages.Enqueue(new Tuple<IScenario, string>(scn, ex.Message));
                         }
                       });
      // State is recomputed from disk, so any scenario whose files were not written leaves the
      // engine Ungenerated.
      setInitialState();
    }

    public void Run()
    {
      // Without an executable nothing starts and State is unchanged; the message goes through the
      // dispatcher, so it is not shown when there is no dispatcher.
      if (Globals.PipenetExecutable == null)
      {
        Application.Current.Dispatcher?.Invoke(
          () =>
          {
            MessageBox.Show("It will not be possible to run any scenarios, because PIPENET®\u00A0Vision cannot be found.",
                            "PIPENET®\u00A0not found.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          });
        return;
      }
      // Start scenarios

      State = EngineState.Running;
      // Kills anything left in the shared process map before new processes are started.
      PurgeActiveProcesses();

      // Get rid of any results in scenario folders

      Parallel.ForEach( _ScenarioSet.Scenarios.Where(sno => !(bool)sno.IsADummy),
                        scn =>
                        {
                          if (Directory.Exists(scn.ScenarioFolder))
                          {
                            // The five result paths are deleted so that files from a previous run
                            // cannot be read as this run's output.
                            Parallel.ForEach(new[]
                                             {
                                               scn.ScenarioDavPath, scn.ScenarioOutPath, scn.ScenarioResPath,
                                               scn.ScenarioSrfPath, scn.ScenarioXmlPath
                                             },
                                             s =>
                                             {
                                               if (File.Exists(s))
                                               {
                                                 File.Delete(s);
                                               }
                                             });
                          }
                        });

      // Run all scenarios in parallel - it's done this way to let the system manage the best number of cpu cores
      // to use at any one time.
      Parallel.ForEach(_ScenarioSet.Scenarios.Where(s => !(bool) s.IsADummy).Select(s => s),
                       executeScenario);
      // Parallel.ForEach returns only after every scenario has finished or been skipped; a Stop
      // during the run leaves Cancelled in place.
      if (State != EngineState.Cancelled)
      {
        State = EngineState.ResultsAvailable;
      }
    }

    /// <summary>
    /// Generate fills this from parallel workers, which is why it is a concurrent queue;
    /// ErrorMessages drains it.
    /// </summary>
    private readonly ConcurrentQueue<Tuple<IScenario, string>> runMessages = 
                                                                   new ConcurrentQueue<Tuple<IScenario, string>>();

    public List<Tuple<IScenario, string>> ErrorMessages
    {
      // Each read empties the queue, so a second read returns only messages added after the first.
      get
      {
        var ret = new List<Tuple<IScenario, string>>();
        while (!runMessages.IsEmpty)
        {
          if (runMessages.TryDequeue(out var message))
          {
            ret.Add(message);
          }
        }
        return ret;
      }
    }

    public void PurgeActiveProcesses()
    {
      if (activeProcesses.Count == 0)
      {
        return;
      }

      // A kill that throws is only written to the console, so every entry is still tried and the
      // map is still cleared.
      foreach (var activeProcess in activeProcesses)
      {
        try { activeProcess.Key.Kill(); }
        catch (Exception ex)
        {
          // ignored
          Console.WriteLine(ex);
        }
      }
      var oldCount = activeProcesses.Count;
      activeProcesses.Clear();
      // A single event reports the drop from the old count straight to zero.
      eventAggregator.GetEvent<ExecutingCountChange>().Publish(new ExecutingCountChangeArgs() { OldCount = oldCount, NewCount = 0});
    }

    private void executeScenario(IScenario scn)
    {
      // If cancelled or paused waiting around before starting
      int totalWaited = 0;
      // Each pass sleeps one second, so 86400 passes is 24 hours of continuous pause. The loop
      // ends as soon as any caller sets State to something other than Paused.
      while (State == EngineState.Paused)
      {
        Thread.Sleep(1000);
        if (++totalWaited >= 86400)
        {
          scn.Message = "Execution pause period has timed out. Pause cannot be continuously active for more than 24hrs.";
          scn.Result = CalcExitCode.StatusExcessivePause;
          return;
        }
      }
      // A cancelled scenario returns without touching Result or Message, so it keeps the values it
      // already had.
      if (State == EngineState.Cancelled)
      {
        return;
      }

      // Guarantee tmp folder exists.
      Directory.CreateDirectory(scn.ScenarioTmpFolder);

      // Set up the pnv process
      string FullModelPath = Path.GetFullPath(scn.ScenarioModelFullPath);

      string exeCmd = Globals.PipenetExecutable;
      // For example, model C:\Set\Case1\Case1.sdf with tmp folder C:\Set\Case1\tmp gives
      // "C:\Set\Case1\Case1.sdf" -batch -t "C:\Set\Case1\tmp"; both paths are quoted so that
      // spaces survive.
      string args = $"\"{FullModelPath}\" -batch -t \"{scn.ScenarioTmpFolder}\"";
      var nfo = new Process
                {
                  StartInfo = new ProcessStartInfo
                  {
                                FileName = exeCmd,
                                Arguments = args
                              }
                };
      logger.Log($"Exec cmd = {exeCmd} {args}", Category.Debug, Priority.Low);
      nfo.Start();
      activeProcesses[nfo] = 1;
      var activeCount = activeProcesses.Count;
      eventAggregator.GetEvent<ExecutingCountChange>().Publish(new ExecutingCountChangeArgs() { OldCount = activeCount-1, NewCount = activeCount});
      // Blocks this worker for up to 48 hours. A process killed by PurgeActiveProcesses also
      // counts as exited and goes through the exit-code handling below.
      var exited = nfo.WaitForExit(CalcProcessTimeout);
      // After a Stop the map has already been cleared and zero published, so the removal and its
      // event are skipped; TryRemove lets only one removal publish for this process.
      if (State != EngineState.Cancelled && activeProcesses.TryRemove(nfo, out _))
      {
        activeCount = activeProcesses.Count;
        eventAggregator.GetEvent<ExecutingCountChange>().Publish(new ExecutingCountChangeArgs() { OldCount = activeCount+1, NewCount = activeCount});
      }
      if (exited)
      {
        // Copy over results from the temp sub-folder if present
        foreach (var fNam in tmpFilesToCopy)
        {
          var tmpFile = Path.Combine(scn.ScenarioTmpFolder, fNam);
          if (File.Exists(tmpFile))
          {
            var ext = Path.GetExtension(fNam);
            // For example, temp.res is copied to the model stem plus .res, overwriting any earlier
            // result; Path.GetExtension keeps the case, so temp.DAV gives .DAV.
            File.Copy(tmpFile, scn.ScenarioModelStem + ext, true); 
          }
        }
        scn.Message = "Scenario calculation completed successfully.";
        // The success message set just above survives only for StatusOk.
        scn.Result = (CalcExitCode) nfo.ExitCode;
        switch (scn.Result)
        {
          case CalcExitCode.StatusOk:
            break;
          case CalcExitCode.StatusWarnings:
            scn.Message = "Scenario calculation completed with warnings. Please see the output file if available.";
            break;
          case CalcExitCode.StatusFail:
            scn.Message = "Scenario calculation failed. Please see the output file if available.";
            break;
          case CalcExitCode.StatusLicenceFail:
            scn.Message = "Scenario calculation failed because no valid licence was found. Please check licence and or key.";
            break;
          case CalcExitCode.StatusLicenceAbort:
            scn.Message = "Scenario calculation was aborted due to licence problem.";
            break;
          case CalcExitCode.StatusNotrun:
            scn.Message = "Scenario calculation was not run.";
            break;
          // Exit codes 6 and 7, and any code outside the enum, end here. For example, exit code 9
          // gives "unrecognised exit code: 9 (0x00000009)", because X formats an int-based enum as
          // eight hex digits.
          default:
            scn.Message = $"Scenario had unrecognised exit code: {scn.Result} (0x{scn.Result:X}).";
            break;
        }
      }
      else
      {
        nfo.Kill();
        // 172800000 / 3600000 = 48, so the message reports 48 hours.
        scn.Message = $"Batch run of PIPENET has not completed calculation after {CalcProcessTimeout/3600000} hours and was terminated.";
        scn.Result = CalcExitCode.StatusTimedOut;
      }
    }

    public void Pause()
    {
      // Processes already running carry on; scenarios not yet started wait in executeScenario's
      // pause loop.
      State = EngineState.Paused;
    }

    public void Stop()
    {
      // State is set before the purge so that workers woken by the kill see Cancelled and skip
      // their own map removal.
      State = EngineState.Cancelled;
      PurgeActiveProcesses();
    }

    private bool modelExists(string sdf, string slf = null)
    {
      // When no library path is given, it is derived by replacing the last three characters with
      // slf, so a.sdf becomes a.slf; both files must exist.
      if (string.IsNullOrEmpty(slf))
      {
        slf = sdf.Substring(0, sdf.Length - 3) + "slf"; // modify sdf (*.sdf) name to form slf (*.slf) name
      }

      return File.Exists(sdf) && File.Exists(slf);
    }

    private bool copyAndEditModel(IScenario scn, string scnName, string scnSdf)
    {
      // Uses the manager resolved for the current set and builds the scenario model from mstSdf.
      return dataMgr.CopyAndEditModel(scn, scnName, scnSdf, mstSdf);
    }

    private void removeScenarioFolders(bool orphansOnly=true)
    {
      // Remove all existing scenario folders.
      var scnList = _ScenarioSet.Scenarios.Where(scn => !(bool)scn.IsADummy).Select(scn => scn.ScenarioFolder).ToList();


      // Every folder directly under the set folder is deleted, whether or not it belongs to a
      // scenario. Read-only state is cleared first, and the outcome of each delete is discarded.
      foreach (var fldr in Directory.EnumerateDirectories(_ScenarioSet.ScnSetFolder).Select(fldr => fldr))
      {
        // Make sure we can remove the folder and it's contents
        DataManager.SetScenarioModelReadOnlyState(fldr, false);
        Utils.TryDeleteFolderAndContents(fldr, out _);            
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void onPropertyChanged([CallerMemberName] string propertyName = null)
    {
      // CallerMemberName supplies the calling property's name, so the State setter raises "State"
      // and the ScenarioSet setter raises "ScenarioSet".
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
