// Example host of the Scenario Manager module (the host's part only): opens a master model (.sdf) or a saved
// scenario set (.sns) named on the command line (with none, asks for the master model in the New Scenario Set
// dialog), shows the scenario grid, generates and runs the scenarios (with the count still running beside the grid),
// pauses and resumes them, shows their results and the set's changes, exports a scenario's model and saves the set. Runs on Windows (WPF),
// from the application folder of an installed PIPENET (<root>\<app dir>, with the calculator in <root>\Exec and the
// viewers in <root>\Viewers).
// Usage: ScenarioManagerHost.exe [-l <log file>] [<model.sdf | set.sns>]
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ScenarioManager;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.ViewModels;
using ScenarioManager.Views;
using Unity;

namespace ScenarioManagerHost
{
    /// <summary>
    /// Wires a toolbar to the module. Every handler closes over module and scnSet, so each button
    /// acts on whichever set is open when it is clicked.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs the main thread to be a single-threaded apartment, or creating the Application
        /// throws.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            var app = new Application();
            string path = null;
            for (int i = 0; i < args.Length; i++)
            {
                // An option with no value after it is taken as the path. Of several paths, the
                // last one wins.
                if (args[i] == "-" + Globals.LogFileOpt && i + 1 < args.Length)
                    app.Resources[Globals.LogFileKey] = args[++i];
                else
                    path = args[i];
            }
            var module = new ScnSetMgrModule();
            IScenarioSet scnSet = null;
            var toolBar = new ToolBar();
            // Engine is used through ?. so that these buttons do nothing while it is null.
            addButton(toolBar, "Generate", () => module.Engine?.Generate());
            addButton(toolBar, "Run", () =>
            {
                var count = module.Container.Resolve<IDialogService>()
                    .GetViewForViewModel(module.Container.Resolve<ExecutingCountDisplayViewModel>());
                count.Owner = app.MainWindow;
                count.Show();
                // The run is kept off the UI thread so the count window stays live. Closing it
                // goes back through its dispatcher, whether the run finished or faulted.
                Task.Run(() => module.Engine?.Run()).ContinueWith(t => count.Dispatcher.Invoke(() =>
                {
                    count.Close();
                    if (t.IsFaulted)
                        MessageBox.Show(t.Exception.GetBaseException().Message, "Run failed", MessageBoxButton.OK, MessageBoxImage.Error);
                }));
            });
            addButton(toolBar, "Pause", () => module.Engine?.Pause());
            addButton(toolBar, "Resume", () =>
            {
                // Resume only acts on a paused engine. Any other state is left as it is.
                if (module.Engine?.State == EngineState.Paused)
                    module.Engine.State = EngineState.Running;
            });
            addButton(toolBar, "Stop", () => module.Engine?.Stop());
            addButton(toolBar, "Results", () =>
            {
                // The comparison is shown only when MartialResultsFiles returns true.
                if (module.ResultsManager != null && module.ResultsManager.MartialResultsFiles())
                    module.ResultsManager.ShowCompareResults();
            });
            // The data manager is a named registration keyed by the set's model type. It needs an
            // open set, because scnSet stays null until ContentRendered assigns it.
            IDataManager dataMgr() => module.Container.Resolve<IDataManager>(scnSet.ModelType.ToString());
            addButton(toolBar, "Changes", () => module.Container.Resolve<IDialogService>()
                .Raise(new ShowScnSetChangesViewModel(dataMgr()) { ScenarioSet = scnSet }));
            addButton(toolBar, "Export", () =>
            {
                if (scnSet.Scenarios.Count > 2) // rows other than the master values and "Add scenario..."
                    module.Container.Resolve<IDialogService>()
                        .Raise(new ExportScenarioModelViewModel { DataMgr = dataMgr(), ScenarioSet = scnSet });
            });
            addButton(toolBar, "Save", () => module.Container.Resolve<IPersistenceControl>().Save(scnSet));

            var panel = new DockPanel();
            DockPanel.SetDock(toolBar, Dock.Top);
            panel.Children.Add(toolBar);
            panel.Children.Add(new ScenarioSetDefView(module.Container));
            var window = new Window { Title = "Scenario Manager", Width = 1000, Height = 600, Content = panel };
            // The grid builds its columns once it is loaded, so the set is opened after the window shows.
            window.ContentRendered += (s, e) =>
            {
                // ContentRendered can fire more than once. This guard makes sure the set is opened
                // only the first time.
                if (scnSet != null)
                    return;
                if (path == null)
                {
                    var newSet = new NewScenarioSetViewModel();
                    // Raise gives a nullable bool, so a cancelled (false) or dismissed (null)
                    // dialog closes the window, and so does a model that does not exist. That ends
                    // app.Run.
                    if (module.Container.Resolve<IDialogService>().Raise(newSet) != true || !newSet.SelectedModelExists)
                    {
                        window.Close();
                        return;
                    }
                    path = newSet.MasterModelPath;
                }
                // The extension is compared case-insensitively. Any path that is not .sns is
                // treated as a master model.
                scnSet = string.Equals(Path.GetExtension(path), ".sns", StringComparison.OrdinalIgnoreCase)
                    ? module.LoadFromFile(path)
                    : module.CreateFromMasterFile(path);
                // A null set means loading or creating failed. Closing the only window ends the
                // application.
                if (scnSet == null)
                    window.Close();
            };
            // Purges the processes the engine still has when the window closes. This does nothing
            // if no set was ever opened.
            window.Closed += (s, e) => module.Engine?.PurgeActiveProcesses();
            return app.Run(window);
        }

        private static void addButton(ToolBar toolBar, string text, Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2) };
            button.Click += (s, e) => action();
            toolBar.Items.Add(button);
        }
    }
}
