/*
 * A transient results manager. It collects the result files of non-dummy scenarios, opens the
 * transient comparison dialog, passing itself to the view model, and launches an external graph
 * viewer with those files. MartialResultsFiles must run before ShowGraphResults, because
 * ShowGraphResults reads ResFiles.
 */
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.ViewModels;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;

namespace ScenarioManager.ResultsMgr
{
  public class ResultsMgrTransient : ResultsMgrSteadyState
  {
    public List<string> ResFiles;

    // Constructor
    public ResultsMgrTransient(IDialogService ds, IDataManager dm) : base(ds, dm)
    { // Constructor
    } // Constructor

    /// <summary>
    /// Scenarios whose result file does not exist are left out. ResultsAvailable becomes true even
    /// if the list ends up empty.
    /// </summary>
    public override bool MartialResultsFiles()
    {
      this.ResFiles = new List<string>(
        from IScenario scn 
        in this._ScenarioSet.Scenarios
        where !(bool)scn.IsADummy && File.Exists(scn.ScenarioResPath)
        select scn.ScenarioResPath
        );
      this.ResultsAvailable = true;
      return true;
    }

    public override bool ShowCompareResults()
    {
      var svm = new TransientResultsViewModel(this.DlgSvc, this.DataMgr, this) { ScenarioSet = this._ScenarioSet };
      this.DlgSvc.Raise(svm);

      return true;
    }

    public bool ShowGraphResults()
    {
      string exe = Globals.GraphViewerExecutable;
      // If the viewer executable is missing, a message is shown and the method returns false.
      if (!File.Exists(exe))
      {
        MessageBox.Show(string.Format("Graph viewer could not be found at '{0}'", exe));
        return false;
      }
      // Each file becomes ' -g "path"'. For example, a.res and b.res give ' -g "a.res" -g
      // "b.res"'. An empty list gives "", which the check below reports as nothing to graph.
      string args = this.ResFiles.Aggregate("", (cum, next) => cum += string.Format(" -g \"{0}\"", next));
      if (args.Trim().Length == 0)
      {
        MessageBox.Show("No .res files found for the scenarios, so cannot compare them in the graph viewer.\nEither edit "+
                        "the original model file to select some results to graph, then regenerate/run; or examine the individual output report files.");
        return false;
      }

      // The viewer is started and runs on its own, and the method returns without waiting for it.
      new Process
      {
        StartInfo = new ProcessStartInfo
        {
          FileName = exe,
          Arguments = args,
          UseShellExecute = false,
          RedirectStandardOutput = true,
          RedirectStandardError = true,
          CreateNoWindow = false
        }
      }.Start();

      return true;
    }
  }
} // Namespace
