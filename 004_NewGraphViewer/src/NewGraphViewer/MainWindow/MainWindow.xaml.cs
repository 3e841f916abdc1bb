/*
 * Builds the view model around the chart control and wires its actions and events to the chart and
 * the tab control. It also starts a DDE server, whose commands are turned into titles marked as
 * drawn. LoadFile gives every loaded title a fresh guid and attaches the graph controller's
 * PropertyChanged handlers. The PNG, JPEG and print exports render the chart through
 * CopyGraphToClipboard, so each of them also leaves the image on the clipboard; the XPS export
 * writes the control itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using GraphViewer.Controllers;
using GraphViewer.DDE;
using GraphViewer.DDE.Pasers;
using GraphViewer.Print;
using Microsoft.Win32;
using NDde.Server;
using NewGraphViewer.Properties;
using ResultReader.DTO;

namespace NewGraphViewer
{
    /// <summary>
    /// The main window: the ribbon, the trees of loaded results and the chart. It loads results files,
    /// draws the ticked titles through the graph controller, and answers PIPENET's DDE commands.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The name passed to the DDE server built below; clients connect to the server by this
        /// service name.
        /// </summary>
        public const string DdeServiceName = "PNVGraphViewer";

        private readonly GraphController mController;

        private readonly GraphViewerServer mDdeServer = new GraphViewerServer(DdeServiceName);

        public MainWindow()
        {
            InitializeComponent();
            GraphViewerVM = new GraphViewerVM(GraphControl);
            // As DataContext, the view model is what the window's XAML bindings resolve against.
            DataContext = GraphViewerVM;
            mController = new GraphController(this);

            GraphViewerVM.openCSVAction = exportCsv;
            GraphViewerVM.allGridLinesOffAction = () => GraphControl.ShowGridLines(false);
            // The Trees tabs are indexed 0 for time graphs, 1 for distance graphs and 2 for
            // pressure graphs.
            GraphViewerVM.timeGraphsAction = () => Trees.SelectedIndex = 0;
            GraphViewerVM.distanceGraphsAction = () => Trees.SelectedIndex = 1;
            GraphViewerVM.pressureGraphsAction = () => Trees.SelectedIndex = 2;
            // The removed guids are the keys GraphControl stores series under, so their series and
            // any axes left unused come off the chart.
            GraphViewerVM.RemoveDataSets += (s, e) => GraphControl.Remove(e.RemovedGuids.ToArray());
            GraphViewerVM.ChangeGraphUIAdapter += (s, e) => GraphControl.SetSeriesTitle(e.Guid, e.LineSeriesTitle);
            // Nothing selected gives index -1, which becomes 0 so the first tab opens; any other
            // selection is kept.
            GraphViewerVM.Changed += (s, e) => Trees.SelectedIndex = Trees.SelectedIndex < 0 ? 0 : Trees.SelectedIndex;
            GraphControl.GraphClosed += GraphViewerVM.GraphClosed;
            GraphControl.GraphSelected += GraphViewerVM.SetAsSelected;

            // Every conversation is accepted, whatever its topic.
            mDdeServer.BeforeConnect += topic => true;
            mDdeServer.Execute += ddeExecute;
            // A failed registration is only logged, so the window still opens, without DDE.
            try
            {
                mDdeServer.Register();
            }
            catch (Exception ex)
            {
                App.appLog("DDE server not registered: " + ex.Message);
            }
            Closed += (s, e) => mDdeServer.Dispose();
        }

        public GraphViewerVM GraphViewerVM { get; private set; }

        /// <summary>
        /// Loads a results file into the trees, gives each title the guid its graph is known by, and hooks the
        /// titles (with each distance graph a DDE command can ask for) to the graph controller.
        /// </summary>
        public void LoadFile(string path)
        {
            // On a null result nothing is hooked.
            ResultsDTO results = GraphViewerVM.Load(path);
            if (results == null)
            {
                return;
            }
            results.PropertyChanged += GraphViewerVM.res_PropertyChanged;
            // A null collection counts as empty, so a file without time, envelope or movie results
            // just skips that loop.
            foreach (var title in (results.RoisCollection ?? Enumerable.Empty<RoisDTO>()).SelectMany(r => r.Titles))
            {
                // A new guid on every load, so the same file loaded twice gives its graphs
                // distinct chart keys.
                title.Guid = Guid.NewGuid().ToString();
                title.PropertyChanged += mController.lTdto_PropertyChanged;
            }
            foreach (var title in (results.EnvelopeCollection ?? Enumerable.Empty<RoisDTO>()).SelectMany(r => r.Titles))
            {
                title.Guid = Guid.NewGuid().ToString();
                title.PropertyChanged += mController.lTdtoEnvelope_PropertyChanged;
            }
            foreach (var title in (results.MovieRoisCollection ?? Enumerable.Empty<MovieRoisDTO>()).SelectMany(r => r.Titles))
            {
                title.Guid = Guid.NewGuid().ToString();
                title.PropertyChanged += mController.lTdto_MoviePropertyChanged;
                // Each distance graph inside a movie title gets its own guid and the same handler
                // as a time title.
                foreach (var frame in title.DistanceGraphDTOs)
                {
                    frame.Guid = Guid.NewGuid().ToString();
                    frame.PropertyChanged += mController.lTdto_PropertyChanged;
                }
            }
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Results (*.res;*.plt;*.xml)|*.res;*.plt;*.xml|All files (*.*)|*.*", Multiselect = true };
            if (dialog.ShowDialog(this) == true)
            {
                // Files are loaded one after another; LoadFile skips any whose load returns null.
                foreach (var file in dialog.FileNames)
                {
                    LoadFile(file);
                }
            }
        }

        private void exportCsv(string title)
        {
            var dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = title + ".csv" };
            if (dialog.ShowDialog(this) == true)
            {
                using (var stream = File.Create(dialog.FileName))
                {
                    // The using block closes the file even if writing throws.
                    GraphViewerVM.WriteGraphToStream(stream);
                }
            }
        }

        /// <summary>
        /// A DDE command from PIPENET: the element code, then its parser's fields, separated by spaces.
        /// Draws the graph (or, for all variables, every graph of the element) in the first loaded file that has it.
        /// </summary>
        private DdeServer.ExecuteResult ddeExecute(DdeConversation conversation, string command)
        {
            // Empty entries are dropped, so "CODE a  b" with a double space still splits into
            // three parts.
            var parts = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            AbstractParser parser = parts.Length > 0 ? ParserFactory.GetParser(parts[0]) : null;
            // An empty command or an unknown element code is reported as not processed.
            if (parser == null)
            {
                return DdeServer.ExecuteResult.NotProcessed;
            }
            // Invoke runs the search on the window's dispatcher thread, which owns the view model
            // and chart, and waits for it to finish.
            Dispatcher.Invoke(new Action(() =>
            {
                foreach (ResultsDTO results in GraphViewerVM.GraphTree)
                {
                    // Re-initialised for each file, because IsXml may differ from one file to the
                    // next.
                    parser.Initialise(parts, results.IsXml);
                    // All variables takes every title of the element's rois, and a null rois gives
                    // a null list; otherwise the single title is used, and a null title leaves the
                    // list empty. Either way the file is skipped.
                    var titles = parser.AllVariables
                        ? parser.GetRois(results)?.Titles.ToList()
                        : new[] { parser.GetGraphTitle(results) }.Where(t => t != null).ToList();
                    if (titles != null && titles.Count > 0)
                    {
                        titles.ForEach(t => t.IsDrawn = true);
                        GraphViewerVM.SelectedGraph = titles.Last();
                        Activate();
                        // Only the first file with a match is drawn; its last title is selected
                        // and the window is brought forward.
                        break;
                    }
                }
            }));
            // Processed is returned once a parser exists, even when no file held the graph.
            return DdeServer.ExecuteResult.Processed;
        }

        private void RibbonPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GraphViewerVM.OnRGSpSizeChanged(sender, e);
        }

        private void PrintPreview_Click(object sender, RoutedEventArgs e)
        {
            var page = new FixedPage { Width = 1056, Height = 816 };
            // The 1000 by 760 image plus a 28 margin on each side exactly fills the 1056 by 816
            // page.
            page.Children.Add(new Image { Source = GraphControl.CopyGraphToClipboard(), Width = 1000, Height = 760, Margin = new Thickness(28) });
            var content = new PageContent();
            ((System.Windows.Markup.IAddChild)content).AddChild(page);
            var document = new FixedDocument();
            document.Pages.Add(content);
            new PrintPreview { Owner = this, Document = document }.ShowDialog();
        }

        private void saveImage(BitmapEncoder encoder, string filter)
        {
            var dialog = new SaveFileDialog { Filter = filter };
            if (dialog.ShowDialog(this) == true)
            {
                // Each handler passes a new encoder, so the frame added here is its only frame.
                encoder.Frames.Add(BitmapFrame.Create(GraphControl.CopyGraphToClipboard()));
                using (var stream = File.Create(dialog.FileName))
                {
                    encoder.Save(stream);
                }
            }
        }

        private void ExportPng_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            saveImage(new PngBitmapEncoder(), "PNG (*.png)|*.png");
        }

        private void ExportJpeg_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            saveImage(new JpegBitmapEncoder(), "JPEG (*.jpg)|*.jpg");
        }

        private void ExportXps_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "XPS (*.xps)|*.xps" };
            if (dialog.ShowDialog(this) == true)
            {
                // Deleting first makes the document start from an empty file; a missing file is no
                // error.
                File.Delete(dialog.FileName);
                using (var document = new XpsDocument(dialog.FileName, FileAccess.ReadWrite))
                {
                    // The control is written as a visual rather than as a rendered bitmap.
                    XpsDocument.CreateXpsDocumentWriter(document).Write(GraphControl);
                }
            }
        }

        private void SaveDefaults_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Persists the application settings.
            Settings.Default.Save();
        }
    }
}
