/*
 * Loads result files into GraphTree as the view model behind the graph viewer window, tracks
 * whether the user has selected a graph entry, a file or a movie item, and exposes the commands,
 * option lists and formatting properties the view binds to. Loading and closing a file both
 * rebuild the file-number prefixes on every title and the summary text built from each file's
 * licence fields. Closing first raises RemoveDataSets with the GUIDs of the drawn graphs. Graphs
 * are identified across the tree by GUID string: removal goes through the GraphControl given to
 * the constructor, and GraphOpened, GraphClosed, ColourChanged and SetAsSelected map a GUID back
 * to its title entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls.Ribbon.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GraphViewer.Graph;
using NewGraphViewer.ViewModels;
using ResultReader;
using ResultReader.BO;
using ResultReader.DTO;
using StringResources;
using NewGraphViewer;

namespace NewGraphViewer
{
    /// <summary>
    /// Derives from DependencyObject so it can hold the SelectedGraphGUID and RGSPWidths dependency
    /// properties, while every other bindable property notifies through INotifyPropertyChanged via
    /// RaisePropertyChanged.
    /// </summary>
    public class GraphViewerVM : DependencyObject, INotifyPropertyChanged
    {

        #region propertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region EventHandlers
        public event EventHandler<RemoveDataSetEventArgs> RemoveDataSets;
        /// <summary>
        /// Sends the GUIDs together with the file path of SelectedResults, so SelectedResults must
        /// already name the file being closed when this runs; CloseFile assigns it before calling
        /// here.
        /// </summary>
        internal void RaiseDataSetsRemoved(IEnumerable<string> datasets)
        {
            if (RemoveDataSets != null)
                RemoveDataSets(this, new RemoveDataSetEventArgs(datasets, SelectedResults.FilePath));
        }

        public event EventHandler<ChangeGraphUIAdapterEventArgs> ChangeGraphUIAdapter;
        /// <summary>
        /// Raised once for each title entry that has a GUID whenever display labels are rebuilt,
        /// carrying that GUID and the entry's new prefixed title.
        /// </summary>
        internal void RaiseChangeGraphUIAdapter(string guid, string lineSeriesTitle)
        {
            if (ChangeGraphUIAdapter != null)
                ChangeGraphUIAdapter(this, new ChangeGraphUIAdapterEventArgs(guid, lineSeriesTitle));
        }

        public event ChangedEventHandler Changed;
        /// <summary>
        /// Raises Changed after a file finishes loading, and also from res_PropertyChanged when a
        /// results entry reports an IsExpanded change, so listeners see both through one event.
        /// </summary>
        protected void OnLoadedFile(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
        #endregion

        #region Test
        public ObservableCollection<string> TestList
        {
            get;
            set;
        }
        #endregion

        #region Fields ===============================================================================================================================

        private string name = string.Empty;
        private string graphTitle = "";
        private double titleFontSize = 20;
        private string titleFontWeight = "Medium";
        private string titleFontFamily = "Segoe UI";
        private string titleFontStyle = "Normal";
        private ObservableCollection<ResultsDTO> graphTree = new ObservableCollection<ResultsDTO>();
        private bool checkVisible;
        private bool checkTTVisible;
        /// <summary>
        /// Control supplied at construction; the remove commands and the check-state command pass a
        /// GUID to its removeGraphCoordinator rather than clearing IsDrawn themselves.
        /// </summary>
        private GraphControl GraphControl;
        private DistanceGraphVM distanceGraphVM;
        private MoviesVM moviesVM;
        private PressureEnvelopeVM pressureEnvelope;
        private TimeGraphVM timeGraphVM;
        private ICommand titlesDTOItemCheckState;
        private double fontSY;
        private double fontSLY;
        private double fontSX;
        private double fontSLX;
        private string pointlessText;
        private double fontST;
        private double fontSA;
        private bool canShowGraph;
        private bool canRemoveGraph;
        private bool canCloseFile;
        private TitlesDTO selectedGraph;
        private ResultsDTO selectedResults;
        private ICommand showGraph;
        private ICommand removeGraph;
        private ObservableCollection<TitlesDTO> displayedTitles;
        private ICommand openCSV;
        private ICommand closeResults;
        private ICommand allGridLinesOffCommand;
        private ICommand removeAllGraphsCommand;
        private ICommand timeGraphsCommand;
        private ICommand distanceGraphsCommand;
        private ICommand pressureGraphsCommand;
        private double radius;
        private bool enableZoom;
        private double zoomFactor;
        private string shareYTooltip = string.Empty;
        #endregion

        #region Enumerations =========================================================================================================================
        /// <summary>
        /// Names the collection group in which findTitleDtoByGuid found a GUID; BAD_GRAPHS is what
        /// the out parameter holds when no group matched.
        /// </summary>
        public enum GraphEnum
        {
            BAD_GRAPHS, TIME_GRAPHS, DISTANCE_GRAPHS, ENVELOPE_GRAPHS
        }
        #endregion

        #region Constructor ==========================================================================================================================
        public GraphViewerVM(GraphControl gc)
        {
            // Logging is initialised first, to a file in the user's temp folder, before any child
            // view model or option list is built.
            SimpleLogger.SimpleLogger.Init(Path.GetTempPath() + "\\simple-log-file.log", true);
            SimpleLogger.SimpleLogger.Log("I am a moose.");
            this.GraphControl = gc;
            this.TestList = new ObservableCollection<string>() { "one", "two", "three", "four" };
            this.DistanceGraphVM = new DistanceGraphVM();
            this.MoviesVM = new MoviesVM();
            this.PressureEnvelope = new PressureEnvelopeVM();
            this.TimeGraphVM = new TimeGraphVM();

            // Each option list gets its own ObservableCollection copy wrapped in a separate
            // CollectionViewSource, so every combo box has its own view and current item even
            // where several offer the same numbers.
            List<double> thicknesses = new List<double>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            this.LineThickness = new CollectionViewSource();
            this.LineThickness.Source = new ObservableCollection<double>(thicknesses);
            this.LineThicknessYGrid = new CollectionViewSource();
            this.LineThicknessYGrid.Source = new ObservableCollection<double>(thicknesses);
            this.LineThicknessXGrid = new CollectionViewSource();
            this.LineThicknessXGrid.Source = new ObservableCollection<double>(thicknesses);
            this.LineStyles = new CollectionViewSource();
            this.LineStyles.Source = new ObservableCollection<string>() { "", "1 1", "3 3", "5 5", "3, 1", "5 1 1" };

            List<double> fontSizes = new List<double>() { 8, 9, 10, 11, 12, 13, 14, 15, 16, 18, 20, 22, 24, 26, 28, 32, 36, 40, 48, 56, 64, 72 };
            this.FontSizeT = new CollectionViewSource();
            this.FontSizeT.Source = new ObservableCollection<double>(fontSizes);
            this.FontSizeX = new CollectionViewSource();
            this.FontSizeX.Source = new ObservableCollection<double>(fontSizes);
            this.FontSizeLX = new CollectionViewSource();
            this.FontSizeLX.Source = new ObservableCollection<double>(fontSizes);
            this.FontSizeLL = new CollectionViewSource();
            this.FontSizeLL.Source = new ObservableCollection<double>(fontSizes);
            this.FontSizeY = new CollectionViewSource();
            this.FontSizeY.Source = new ObservableCollection<double>(fontSizes);
            this.FontSizeLY = new CollectionViewSource();
            this.FontSizeLY.Source = new ObservableCollection<double>(fontSizes);
            this.FontSizeA = new CollectionViewSource();
            this.FontSizeA.Source = new ObservableCollection<double>(fontSizes);
            this.PointOpacity = new CollectionViewSource();
            this.PointOpacity.Source = new ObservableCollection<double>() { 0.001, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1 };

            // Axis position captions are looked up by resource key through StringUtils.gls, so
            // their text follows the loaded string resources rather than being fixed here.
            this.XPositions = new List<string>() { StringUtils.gls("Axis_Bottom"), StringUtils.gls("Axis_Top") };
            this.YPositions = new List<string>() { StringUtils.gls("Axis_Left"), StringUtils.gls("Axis_Right") };

            this.ZoomFactor = 0.356;
            this.Radius = 100;
            this.EnableZoom = false;
            this.CheckVisible = false;
            this.CheckTTVisible = false;
            // Subscribing keeps ShareYTooltip in step with DistanceGraphVM.ShowingMovie. The
            // direct setShareYTT call after it sets the tooltip correctly before any change
            // notification arrives.
            this.DistanceGraphVM.PropertyChanged += new PropertyChangedEventHandler(DistanceGraphVM_PropertyChanged);
            this.setShareYTT();
            // Seeds a width for the ZoomCtrlSP key in the RGSPWidths dictionary before any
            // size-changed event has measured a panel.
            this.RGSPWidths["ZoomCtrlSP"] = 10;
        }
        #endregion

        #region Properties ===========================================================================================================================

        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.RaisePropertyChanged("Name");
            }
        }

        public bool CheckVisible
        {
            get { return this.checkVisible; }
            set
            {
                this.checkVisible = value;
                this.RaisePropertyChanged("CheckVisible");
            }
        }
        public bool CheckTTVisible
        {
            get { return this.checkTTVisible; }
            set
            {
                this.checkTTVisible = value;
                this.RaisePropertyChanged("CheckTTVisible");
            }
        }

        /// <summary>
        /// The four child view model properties raise no change notification, so they are meant to
        /// be assigned once in the constructor; replacing one later would not refresh bindings that
        /// already read it.
        /// </summary>
        public DistanceGraphVM DistanceGraphVM
        {
            get
            {
                return this.distanceGraphVM;
            }
            set
            {
                this.distanceGraphVM = value;
            }
        }
        public MoviesVM MoviesVM
        {
            get
            {
                return this.moviesVM;
            }
            set
            {
                this.moviesVM = value;
            }
        }
        public PressureEnvelopeVM PressureEnvelope
        {
            get
            {
                return this.pressureEnvelope;
            }
            set
            {
                this.pressureEnvelope = value;
            }
        }
        public TimeGraphVM TimeGraphVM
        {
            get { return this.timeGraphVM; }
            set
            {
                this.timeGraphVM = value;
            }
        }
        /// <summary>
        /// The command is created lazily on first read and then reused; the setter can replace it.
        /// Its parameter is expected to be a TitlesDTO, and it can always execute.
        /// </summary>
        public ICommand TitlesDTOItemCheckState
        {
            set
            {
                this.titlesDTOItemCheckState = value;
            }
            get
            {
                if (this.titlesDTOItemCheckState == null)
                {
                    this.titlesDTOItemCheckState
                      = new SimpleCommand(
                            "Time graph check state changed Graph",
                            pp =>
                            {
                                TitlesDTO tdto = pp as TitlesDTO;
                                // Only an undrawn entry is switched on here. A drawn entry is not
                                // switched off directly but handed to
                                // GraphControl.removeGraphCoordinator by its GUID.
                                if (!tdto.IsDrawn)
                                {
                                    tdto.IsDrawn = !tdto.IsDrawn;
                                }
                                else
                                {
                                    GraphControl.removeGraphCoordinator(tdto.Guid, true);
                                }
                            },
                            p => true);
                }
                return this.titlesDTOItemCheckState;
            }
        }
        public CollectionViewSource LineThicknessYGrid
        {
            get;
            set;
        }
        public CollectionViewSource LineThicknessXGrid
        {
            get;
            set;
        }
        public CollectionViewSource LineThickness
        {
            get;
            set;
        }
        public CollectionViewSource LineStyles
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeT
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeX
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeLX
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeLL
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeY
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeLY
        {
            get;
            set;
        }
        public CollectionViewSource FontSizeA
        {
            get;
            set;
        }
        public CollectionViewSource PointOpacity
        {
            get;
            set;
        }
        public double FontSY
        {
            get
            {
                return this.fontSY;
            }
            set
            {
                this.fontSY = value;
                this.RaisePropertyChanged("FontSY");
            }
        }
        public double FontSLY
        {
            get { return this.fontSLY; }
            set
            {
                this.fontSLY = value;
                this.RaisePropertyChanged("FontSLY");
            }
        }
        public double FontSX
        {
            get { return this.fontSX; }
            set
            {
                this.fontSX = value;
                this.RaisePropertyChanged("FontSX");
            }
        }
        public double FontSLX
        {
            get { return this.fontSLX; }
            set
            {
                this.fontSLX = value;
                this.RaisePropertyChanged("FontSLX");
            }
        }
        /// <summary>
        /// Holds the multi-line summary that UpdatePointlessText rebuilds from the licence and
        /// version fields of the loaded files after every load and close.
        /// </summary>
        public string PointlessText
        {
            get { return this.pointlessText; }
            set
            {
                this.pointlessText = value;
                this.RaisePropertyChanged("PointlessText");
            }
        }
        public string GraphTitle
        {
            get { return this.graphTitle; }
            set
            {
                this.graphTitle = value;
                this.RaisePropertyChanged("GraphTitle");
            }
        }
        public double TitleFontSize
        {
            get { return this.titleFontSize; }
            set
            {
                this.titleFontSize = value;
                this.RaisePropertyChanged("TitleFontSize");
            }
        }
        public string TitleFontWeight
        {
            get { return this.titleFontWeight; }
            set
            {
                this.titleFontWeight = value;
                this.RaisePropertyChanged("TitleFontWeight");
            }
        }
        public string TitleFontFamily
        {
            get { return this.titleFontFamily; }
            set
            {
                this.titleFontFamily = value;
                this.RaisePropertyChanged("TitleFontFamily");
            }
        }
        public string TitleFontStyle
        {
            get { return this.titleFontStyle; }
            set
            {
                this.titleFontStyle = value;
                this.RaisePropertyChanged("TitleFontStyle");
            }
        }
        public double FontST
        {
            get
            {
                return this.fontST;
            }
            set
            {
                this.fontST = value;
                this.RaisePropertyChanged("FontST");
            }
        }
        public double FontSA
        {
            get
            {
                return this.fontSA;
            }
            set
            {
                this.fontSA = value;
                this.RaisePropertyChanged("FontSA");
            }
        }
        public IEnumerable<string> XPositions
        {
            get;
            set;
        }
        public IEnumerable<string> YPositions
        {
            get;
            set;
        }
        /// <summary>
        /// Assigning a new collection notifies the view. Load and CloseFile instead add to and
        /// remove from the existing collection, and the ObservableCollection reports those changes
        /// itself.
        /// </summary>
        public ObservableCollection<ResultsDTO> GraphTree
        {
            get
            {
                return this.graphTree;
            }
            set
            {
                this.graphTree = value;
                RaisePropertyChanged("GraphTree");
            }
        }

        /// <summary>
        /// Linear search using an exact, case-sensitive string comparison on FilePath. Returns the
        /// first loaded file with that path, or null when none matches or the tree is empty.
        /// </summary>
        public ResultsDTO findResultsDTO(string filePath)
        {
            ResultsDTO findResult = null;
            foreach (ResultsDTO r in this.GraphTree)
            {
                if (r.FilePath.Equals(filePath))
                {
                    findResult = r;
                    break;
                }
            }
            return findResult;
        }
        /// <summary>
        /// Only OutOfMemoryException is caught. In that case the user sees the too-big message and
        /// null is returned. Any other exception propagates to the caller. An exception thrown by
        /// the reader itself happens before Add, so the tree is unchanged in that case.
        /// </summary>
        internal ResultsDTO Load(string filename)
        {
            ResultsDTO rDTOloaded = null;
            try
            {
                App.appLog(string.Format("About to load: '{0}'.", filename), App.DEF_SFN);
                // ** THIS IS THE MAIN POINT OF LOAD
                rDTOloaded = new ResultReader.BO.ResultReader(filename, App.appLogV).LoadResults();
                App.appLog("About to add loaded results to tree views.", App.DEF_SFN);
                // The new entry must be in graphTree before UpdateDisplayLabels runs, because
                // whether titles get a file-number prefix depends on how many files are loaded.
                this.graphTree.Add(rDTOloaded);
                this.UpdateDisplayLabels();
                App.appLog("Results loaded to tree views.", App.DEF_SFN);
                this.UpdatePointlessText();
                // Expanding the new entry and raising Changed come last, once labels and summary
                // text already reflect the added file.
                rDTOloaded.IsExpanded = true;
                App.appLog(string.Format("File loaded successfully: '{0}'.", filename), App.DEF_SFN);
                this.OnLoadedFile(new EventArgs());   // Raise File Loaded Changed event;
            }
            catch (OutOfMemoryException)
            {
                App.appLog(string.Format("GraphViewerVM.Load(): Out of memory loading '{0}'.", filename), App.DEF_SFN);
                MessageBox.Show(StringUtils.gls("Results_File_Too_Big"));
            }

            return rDTOloaded;
        }

        /// <summary>
        /// Relabels every loaded file. With exactly one file, labels get no prefix. With two or
        /// more, each file gets its 1-based position. For example, loading a second file turns the
        /// first file's titles into "[1] title" and the new ones into "[2] title". Closing back
        /// down to one file strips the survivor's prefix again. An empty tree changes nothing.
        /// </summary>
        private void UpdateDisplayLabels()
        {
            int numberFilesLoaded = graphTree.Count;
            if (numberFilesLoaded == 1)
            {
                this.AddDisplayLabels(graphTree[0], 0);
            }
            else if (numberFilesLoaded > 1)
            {
                for (int i = 0; i < numberFilesLoaded; i++)
                {
                    this.AddDisplayLabels(graphTree[i], (i + 1));
                }
            }
        }

        /// <summary>
        /// A fileNo of 0 means no prefix; any positive n becomes "[n] " in front of the file path
        /// and of every title in the time, envelope and movie distance groups. Each title's
        /// XGraphLimits is also pointed at its parent ROI entry here. Titles that already have a
        /// GUID raise ChangeGraphUIAdapter with the new label.
        /// </summary>
        private void AddDisplayLabels(ResultsDTO res, int fileNo)
        {
            string prefix = "";
            if (fileNo > 0)
            {
                prefix = "[" + fileNo.ToString() + "] ";
            }

            res.DisplayFilePath = prefix + res.FilePath;

            foreach (RoisDTO r in res.RoisCollection)
            {
                foreach (TitlesDTO t in r.Titles)
                {
                    t.XGraphLimits = r;
                    t.DisplayLabelledTitle = prefix + t.DisplayTitle;
                    if (t.Guid != null)
                    {
                        this.RaiseChangeGraphUIAdapter(t.Guid, t.DisplayLabelledTitle);
                    }
                }
            }
            foreach (RoisDTO r in res.EnvelopeCollection)
            {
                foreach (TitlesDTO t in r.Titles)
                {
                    t.XGraphLimits = r;
                    t.DisplayLabelledTitle = prefix + t.DisplayTitle;

                    if (t.Guid != null)
                    {
                        this.RaiseChangeGraphUIAdapter(t.Guid, t.DisplayLabelledTitle);
                    }
                }
            }
            // Movie groups nest one level deeper. Each movie title holds its own list of distance
            // graph titles, and it is those inner entries that are relabelled and linked to the
            // movie ROI entry.
            foreach (MovieRoisDTO r in res.MovieRoisCollection)
            {
                foreach (MovieTitlesDTO mt in r.Titles)
                {
                    foreach (TitlesDTO t in mt.DistanceGraphDTOs)
                    {
                        t.XGraphLimits = r;
                        t.DisplayLabelledTitle = prefix + t.DisplayTitle;
                        if (t.Guid != null)
                        {
                            this.RaiseChangeGraphUIAdapter(t.Guid, t.DisplayLabelledTitle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one block per distinct combination of licence owner, licence type, key number and
        /// version, so files sharing all four are listed once. MusValidity is shown but is not part
        /// of the key, so two files differing only in expiry give a single block showing the first
        /// file's expiry. Each block ends with a blank line.
        /// </summary>
        private void UpdatePointlessText()
        {
            Dictionary<string, bool> dict = new Dictionary<string, bool>();

            this.PointlessText = string.Empty;

            StringBuilder sb = new StringBuilder();

            foreach (ResultsDTO r in this.GraphTree)
            {
                // Each field is tested with Length, so results entries are expected to supply
                // non-null strings. An empty field is printed as N.A.
                string lo = r.LicenseOwner;
                string lt = r.LicenseType;
                string kn = r.KeyNumber;
                string mv = r.MusValidity;
                string v = r.Version;
                string key = lo + lt + kn + v;
                if (!dict.ContainsKey(key))
                {
                    dict[key] = true;
                    sb.AppendLine(string.Format("License Owner: {0}", lo.Length == 0 ? "N.A." : lo));
                    sb.AppendLine(string.Format("License Type:  {0}", (lt.Length == 0 ? "N.A." : lt)));
                    if (string.Empty != kn) // if kn blank it means don't show this line at all - ever
                    {
                        sb.AppendLine(string.Format("Key number:    {0}", (kn.Length == 0 ? "N.A." : kn)));
                    }
                    sb.AppendLine(string.Format("MUS Expiry:    {0}", (mv.Length == 0 ? "N.A." : mv)));
                    sb.AppendLine(string.Format("Version:       {0}", v.Length == 0 ? "N.A." : v));
                    sb.AppendLine("");
                }
            }
            this.PointlessText = sb.ToString();
        }

        /// <summary>
        /// Handler for a results entry's PropertyChanged. Only an IsExpanded change is passed on,
        /// and it is raised as the same Changed event that a completed load raises.
        /// </summary>
        public void res_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
             if (e.PropertyName.Equals("IsExpanded"))
                this.OnLoadedFile(new EventArgs());
        }

        /// <summary>
        /// CanShowGraph and CanRemoveGraph are kept opposite while a title entry is selected, and
        /// both are false after a file or movie item is selected. The ShowGraph and RemoveGraph
        /// commands read them as their CanExecute.
        /// </summary>
        public bool CanShowGraph
        {
            get { return canShowGraph; }
            set
            {
                this.canShowGraph = value;
                this.RaisePropertyChanged("CanShowGraph");
            }
        }

        public bool CanRemoveGraph
        {
            get { return canRemoveGraph; }
            set
            {
                this.canRemoveGraph = value;
                this.RaisePropertyChanged("CanRemoveGraph");
            }
        }

        public bool CanCloseFile
        {
            get { return canCloseFile; }
            set
            {
                this.canCloseFile = value;
                this.RaisePropertyChanged("CanCloseFile");
            }
        }

        /// <summary>
        /// A null value is ignored entirely. A new value runs SelectionChanged and notifies.
        /// Assigning the current value again skips both but still recomputes CanRemoveGraph and
        /// CanShowGraph from IsDrawn, so the buttons can be refreshed after a graph is drawn or
        /// removed.
        /// </summary>
        public TitlesDTO SelectedGraph
        {
            get { return selectedGraph; }
            set
            {
                if (value != null)
                    if (value != selectedGraph)
                    {
                        this.selectedGraph = value;
                        this.SelectionChanged(selectedGraph);
                        this.RaisePropertyChanged("SelectedGraph");
                    }
                if (value != null)
                {
                    this.CanRemoveGraph = value.IsDrawn;
                    this.CanShowGraph = !this.CanRemoveGraph;
                }
            }
        }

        /// <summary>
        /// Resets all three capability flags and the distance graph's show flag first, then enables
        /// only what suits the item's type. A TitlesDTO enables show or remove depending on
        /// IsDrawn. A MovieTitlesDTO goes to DistanceGraphVM unless a movie is showing. A
        /// ResultsDTO enables closing and becomes SelectedResults. Any other object leaves
        /// everything disabled.
        /// </summary>
        internal void SelectionChanged(object p)
        {
            this.CanShowGraph = false;
            this.CanCloseFile = false;
            this.CanRemoveGraph = false;
            // While a movie is showing, the distance graph keeps its current selection and movie
            // items are not taken up by the branch below.
            if (!this.distanceGraphVM.ShowingMovie)
                this.distanceGraphVM.SelectedGraph = null;
            this.distanceGraphVM.CanShowGraph = false;
            if (p is TitlesDTO)
            {
                // This branch reads SelectedGraph rather than p, so it relies on SelectedGraph
                // having been assigned before the call, as the setter does. The GUID is written to
                // the dependency property only when it differs from the stored one.
                if (this.SelectedGraphGUID != this.SelectedGraph.Guid)
                {
                    this.SelectedGraphGUID = this.SelectedGraph.Guid;
                }
                this.CanRemoveGraph = this.SelectedGraph.IsDrawn;
                this.CanShowGraph = !this.CanRemoveGraph;
            }
            else if (p is MovieTitlesDTO && !this.distanceGraphVM.ShowingMovie)
            {
                this.distanceGraphVM.SelectedGraph = p as MovieTitlesDTO;
                this.distanceGraphVM.CanShowGraph = true;
            }
            else if (p is ResultsDTO)
            {
                this.CanCloseFile = true;
                this.SelectedResults = p as ResultsDTO;
            }

        }

        #region SelectedGraphGUID dependency property 
        /// <summary>
        /// This view model (vm) has a dependency property devoted to this very specific purpose
        /// of notifying the view wheneve a (the) selected graph (title DTO) changes. The GUID is
        /// read into the dependency property happily ... it seems that a dependency property
        /// cannot hold a (complex) object like the DTO itself directly.
        /// </summary>
        public string SelectedGraphGUID
        {
            get { return (string)GetValue(SelectedGraphGUIDProperty); }
            set { SetValue(SelectedGraphGUIDProperty, value); }
        }

        /// <summary>
        /// Registered with an empty string as default, so the GUID of the first selected entry is
        /// written as soon as it differs from that.
        /// </summary>
        public static readonly DependencyProperty SelectedGraphGUIDProperty =
            DependencyProperty.Register(
            "SelectedGraphGUID",
            typeof(string),
            typeof(GraphViewerVM),
            new FrameworkPropertyMetadata("", GraphViewerVM.SelectedGraphGUIDProperty_Changed));

        /// <summary>
        /// Stub callback for a change in the SelectedGraphGUID dependency property.
        /// </summary>
        private static void SelectedGraphGUIDProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        public ResultsDTO SelectedResults
        {
            get { return selectedResults; }
            set
            {
                this.selectedResults = value;
                this.RaisePropertyChanged("SelectedResults");
            }
        }

        /// <summary>
        /// Marks the selected entry as drawn. It is enabled only while CanShowGraph is true, which
        /// the selection logic keeps as the inverse of the entry's IsDrawn.
        /// </summary>
        public ICommand ShowGraph
        {
            set
            {
                this.showGraph = value;
            }
            get
            {
                if (showGraph == null)
                {
                    this.showGraph = new SimpleCommand("Show Graph",
                    o =>
                    {
                        SelectedGraph.IsDrawn = true;
                    },
                     p => this.CanShowGraph);
                }
                return this.showGraph;
            }
        }

        public ICommand RemoveGraph
        {
            set
            {
                this.removeGraph = value;
            }
            get
            {
                if (removeGraph == null)
                {
                    this.removeGraph = new SimpleCommand("Remove Graph",
                    o =>
                    {
                        // Unlike ShowGraph, this acts on the command parameter rather than on
                        // SelectedGraph, and the parameter must be a TitlesDTO.
                        GraphControl.removeGraphCoordinator((o as TitlesDTO).Guid, true);
                    },
                     p => this.CanRemoveGraph);
                }
                return this.removeGraph;
            }
        }


        public ObservableCollection<TitlesDTO> DisplayedTitles
        {
            get
            {
                return this.displayedTitles;
            }
            set
            {
                this.displayedTitles = value;
                this.RaisePropertyChanged("DisplayedTitles");
            }
        }
        /// <summary>
        /// Rebuilds DisplayedTitles from the drawn entries of every loaded file: time graphs first,
        /// then envelopes, then movie distance graphs. Union drops repeated entries, keeping the
        /// first occurrence. Each step assigns a new collection instead of editing the old one.
        /// SelectedGraph is announced again at the end so bindings to it refresh against the new
        /// list.
        /// </summary>
        public void UpdateDisplayedTitles()
        {
            // Causes TitlesDTOItemCheckState to fire and IsDrawn property to change opposite way
            this.DisplayedTitles 
                = new ObservableCollection<TitlesDTO>
                    (GraphTree.SelectMany(r => r.RoisCollection.SelectMany(rc => rc.Titles.Where(t => t.IsDrawn))));
            var envelopes = new ObservableCollection<TitlesDTO>
                    (GraphTree.SelectMany(r => r.EnvelopeCollection.SelectMany(rc => rc.Titles.Where(t => t.IsDrawn))));
            
          this.DisplayedTitles = new ObservableCollection<TitlesDTO>(this.DisplayedTitles.Union(envelopes));

            var movies = new ObservableCollection<TitlesDTO>
                        (GraphTree.SelectMany(
                           mr => mr.MovieRoisCollection.SelectMany(mrdo => mrdo.Titles.SelectMany(mtdo => mtdo.DistanceGraphDTOs.Where(tdto => tdto.IsDrawn)))));
            this.DisplayedTitles = new ObservableCollection<TitlesDTO>(this.DisplayedTitles.Union(movies));

            this.RaisePropertyChanged("SelectedGraph");
        }

        /// <summary>
        /// Enabled only when a graph can be shown, one is selected and it has XY data. The work
        /// itself is delegated to openCSVAction with the selected title.
        /// </summary>
        public ICommand OpenCSV
        {
            get
            {
                if (this.openCSV == null)
                {
                    this.openCSV = new SimpleCommand(
                        "Open CSV",
                        o =>
                        {
                            openCSVAction(SelectedGraph.Title);
                        },
                        o => CanShowGraph && SelectedGraph != null && SelectedGraph.XYData != null);
                }
                return this.openCSV;
            }
            set { this.openCSV = value; }
        }

        /// <summary>
        /// This and the other Action properties start null. Their commands invoke them without
        /// checking, so the owner must assign them before the matching command executes.
        /// </summary>
        public Action<string> openCSVAction
        {
            get;
            set;
        }

        /// <summary>
        /// Passes null, so CloseFile falls back to SelectedResults. Only a ResultsDTO selection
        /// sets that, and it is also the only selection that makes CanCloseFile true.
        /// </summary>
        public ICommand CloseResults
        {
            get
            {
                if (closeResults == null)
                {
                    this.closeResults = new SimpleCommand(
                                            "Close File",
                                            p =>
                                            {
                                                this.CloseFile(null);
                                            },
                                            p => CanCloseFile);
                }
                return this.closeResults;
            }


            set { this.closeResults = value; }
        }

        public ICommand AllGridLinesOffCommand
        {
            get
            {
                if (allGridLinesOffCommand == null)
                {
                    this.allGridLinesOffCommand = new SimpleCommand(
                                                        "All Grid Lines Off",
                                                        o =>
                                                        {
                                                            this.allGridLinesOffAction();
                                                        },
                                                        o => true);
                }
                return this.allGridLinesOffCommand;
            }
            set
            {
                this.allGridLinesOffCommand = value;
            }
        }

        public Action allGridLinesOffAction
        {
            get;
            set;
        }


        /// <summary>
        /// The command parameter is the collection of titles to remove. The command is enabled only
        /// when the parameter is a non-empty ObservableCollection of TitlesDTO. Each title goes to
        /// removeGraphCoordinator with false, unlike the single-graph paths, which pass true. The
        /// wait cursor is restored in finally even if a removal throws.
        /// </summary>
        public ICommand RemoveAllGraphsCommand
        {
            get
            {
                if (removeAllGraphsCommand == null)
                {
                    this.removeAllGraphsCommand = new SimpleCommand(
                        "Remove All Graphs",
                        o =>
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            try
                            {

                                foreach (TitlesDTO t in (o as ObservableCollection<TitlesDTO>))
                                {
                                    this.GraphControl.removeGraphCoordinator(t.Guid, false);
                                }

                                this.CanRemoveGraph = false;
                            }
                            finally
                            {
                                Mouse.OverrideCursor = null;
                            }
                        },
                        p =>
                        {
                            ObservableCollection<TitlesDTO> displayedTitles = (p as ObservableCollection<TitlesDTO>);
                            return displayedTitles != null && displayedTitles.Count() > 0;
                        }
                    );
                }
                return this.removeAllGraphsCommand;
            }
            set { this.removeAllGraphsCommand = value; }
        }


        /// <summary>
        /// The time, distance and pressure commands can always execute and only forward to their
        /// matching Action property.
        /// </summary>
        public ICommand TimeGraphsCommand
        {
            get
            {
                if (timeGraphsCommand == null)
                {
                    this.timeGraphsCommand = new SimpleCommand(
                                                        "Time Graphs",
                                                        o =>
                                                        {
                                                            this.timeGraphsAction();
                                                        },
                                                        o => true);
                }
                return this.timeGraphsCommand;
            }
            set
            {
                this.timeGraphsCommand = value;
            }
        }

        public Action timeGraphsAction
        {
            get;
            set;
        }
        public ICommand DistanceGraphsCommand
        {
            get
            {
                if (distanceGraphsCommand == null)
                {
                    this.distanceGraphsCommand = new SimpleCommand(
                                                        "Distance Graphs",
                                                        o =>
                                                        {
                                                            this.distanceGraphsAction();
                                                        },
                                                        o => true);
                }
                return this.distanceGraphsCommand;
            }
            set
            {
                this.distanceGraphsCommand = value;
            }
        }
        public Action distanceGraphsAction
        {
            get;
            set;
        }

        public ICommand PressureGraphsCommand
        {
            get
            {
                if (pressureGraphsCommand == null)
                {
                    this.pressureGraphsCommand = new SimpleCommand(
                                                        "Pressure Graphs",
                                                        o =>
                                                        {
                                                            this.pressureGraphsAction();
                                                        },
                                                        o => true);
                }
                return this.pressureGraphsCommand;
            }
            set
            {
                this.pressureGraphsCommand = value;
            }
        }

        public Action pressureGraphsAction
        {
            get;
            set;
        }

        /// <summary>
        /// A null argument means close whatever SelectedResults holds; nothing happens if that is
        /// also null. The GUIDs of drawn graphs are announced while the entry is still in the tree.
        /// The entry is then flagged Close and removed. Only after that are the summary text,
        /// file-number prefixes and DisplayedTitles rebuilt from the files that remain.
        /// </summary>
        public void CloseFile(ResultsDTO rDtoToClose)
        {
            this.SelectedResults = (rDtoToClose == null) ? this.SelectedResults : rDtoToClose;
            if (this.SelectedResults == null)
            {
                return;
            }
            // These are lazy LINQ queries, evaluated only when something enumerates them, and
            // IsDrawn is read at that moment. They yield time graphs first, then movie distance
            // graphs, then envelopes.
            IEnumerable<string> retItems = SelectedResults.RoisCollection.SelectMany(r => r.Titles.Where(t => t.IsDrawn)).Select(g => { return g.Guid; });
            IEnumerable<string> movieItems
                = SelectedResults.MovieRoisCollection.SelectMany(
                    x => x.Titles.SelectMany(u => u.DistanceGraphDTOs.Where(t => t.IsDrawn).Select(g => g.Guid)));
            IEnumerable<string> envelopeItems = SelectedResults.EnvelopeCollection.SelectMany(x => x.Titles.Where(t => t.IsDrawn).Select(g => g.Guid));
            retItems = retItems.Concat(movieItems);
            retItems = retItems.Concat(envelopeItems);

            this.RaiseDataSetsRemoved(retItems);

            this.SelectedResults.Close = true;
            this.GraphTree.Remove(this.SelectedResults);

            this.UpdatePointlessText();
            this.UpdateDisplayLabels();

            this.UpdateDisplayedTitles();

            // SelectedResults still names the closed file here. If the selected graph came from
            // that file, or nothing is selected, both graph flags are cleared. The backing field
            // is then set to null directly, because the SelectedGraph setter ignores null, and the
            // change is announced by hand.
            if (SelectedGraph == null || SelectedGraph.FilePath == this.SelectedResults.FilePath)
            {
                this.CanRemoveGraph = false;
                this.CanShowGraph = false;
                this.selectedGraph = null;
                this.RaisePropertyChanged("SelectedGraph");
            }

            this.RaisePropertyChanged("GraphTree");
        }


        public double Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
                this.RaisePropertyChanged("Radius");
            }
        }

        public bool EnableZoom
        {
            get { return enableZoom; }
            set
            {
                this.enableZoom = value;
                this.RaisePropertyChanged("EnableZoom");
            }
        }

        public double ZoomFactor
        {
            get
            {
                return this.zoomFactor;
            }
            set
            {
                this.zoomFactor = value;
                this.RaisePropertyChanged("ZoomFactor");
            }
        }
        #endregion
        /// <summary>
        /// Notifies by the name passed in, so the string in each setter must match its property
        /// name exactly for bindings to update.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }


        #region Guid Find Methods ****

        /// <summary>
        /// Overload for callers that need only the entry, not the group it was found in.
        /// </summary>
        internal TitlesDTO findTitleDtoByGuid(string g)
        {
            GraphViewerVM.GraphEnum tree;
            return this.findTitleDtoByGuid(g, out tree);
        }

        /// <summary>
        /// Searches every loaded file in three passes: time graphs, then movie distance graphs,
        /// then envelopes. It stops at the first group that matches and reports that group through
        /// tree. SingleOrDefault throws InvalidOperationException if one group holds the GUID more
        /// than once across all files. With no match, null is returned and tree stays BAD_GRAPHS.
        /// </summary>
        internal TitlesDTO findTitleDtoByGuid(string g, out GraphViewerVM.GraphEnum tree)
        {
            tree = GraphViewerVM.GraphEnum.BAD_GRAPHS;
            TitlesDTO ret
                = this.GraphTree.SelectMany(r => r.RoisCollection.SelectMany(x => x.Titles.Where(t => t.Guid == g))).SingleOrDefault();
            if (ret != null)
            {
                tree = GraphViewerVM.GraphEnum.TIME_GRAPHS;
                return ret;
            }

            ret =
                this.GraphTree.SelectMany(
                    r => r.MovieRoisCollection.SelectMany(x => x.Titles.SelectMany(u => u.DistanceGraphDTOs.Where(t => t.Guid == g)))).SingleOrDefault();
            if (ret != null)
            {
                tree = GraphViewerVM.GraphEnum.DISTANCE_GRAPHS;
                return ret;
            }


            ret =
                this.GraphTree.SelectMany(r => r.EnvelopeCollection.SelectMany(x => x.Titles.Where(t => t.Guid == g))).SingleOrDefault();
            if (ret != null)
            {
                tree = GraphViewerVM.GraphEnum.ENVELOPE_GRAPHS;
                return ret;
            }

            return ret;

        }

        
#endregion

        /// <summary>
        /// GraphClosed, GraphOpened, ColourChanged and SetAsSelected each map a GUID back to its
        /// entry and do nothing when no entry has that GUID.
        /// </summary>
        internal void GraphClosed(string g)
        {
            TitlesDTO tDTO = this.findTitleDtoByGuid(g);
            if (tDTO != null)
                tDTO.IsDrawn = false;
        }

        internal void GraphOpened(string g)
        {
            TitlesDTO tDTO = this.findTitleDtoByGuid(g);
            if (tDTO != null)
                tDTO.IsDrawn = true;
        }

        internal void ColourChanged(string g, SolidColorBrush solidColorBrush)
        {
            TitlesDTO tDTO = this.findTitleDtoByGuid(g);
            if (tDTO != null)
                tDTO.Colour = solidColorBrush;
        }

        /// <summary>
        /// Goes through the SelectedGraph setter, so SelectionChanged and the flag updates run just
        /// as for a selection made in the tree.
        /// </summary>
        internal void SetAsSelected(string g)
        {
            TitlesDTO tDTO = this.findTitleDtoByGuid(g);
            if (tDTO != null)
                this.SelectedGraph = tDTO;
        }

        /// <summary>
        /// Writes the selected graph as two comma-separated columns: a header line of the X and Y
        /// axis titles, then one X,Y line per point. Closing the StreamWriter also closes the
        /// stream passed in, so the caller cannot write to it afterwards.
        /// </summary>
        internal void WriteGraphToStream(Stream csv)
        {
            StreamWriter sr = new StreamWriter(csv);
            sr.WriteLine("{0},{1}", SelectedGraph.XData.AxisTitle, SelectedGraph.YData.AxisTitle);
            foreach (XYDto xy in SelectedGraph.XYData)
            {
                sr.WriteLine("{0},{1}", xy.X, xy.Y);
            }
            sr.Close();
        }

        /// <summary>
        /// Only a ShowingMovie change is handled, because that flag is the single input to the
        /// tooltip text.
        /// </summary>
        private void DistanceGraphVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ShowingMovie"))
                setShareYTT();
        }

        public string ShareYTooltip
        {
            get
            {
                return shareYTooltip;
            }
            set
            {
                shareYTooltip = value;
                this.RaisePropertyChanged("ShareYTooltip");
            }
        }

        /// <summary>
        /// While a movie is showing, the standard Share_Y_TT text gets a second line from the
        /// Share_Y_TT_Disabled resource; otherwise the standard text is used alone.
        /// </summary>
        private void setShareYTT()
        {
            ShareYTooltip = 
                DistanceGraphVM.ShowingMovie 
                  ? StringUtils.gls("Share_Y_TT") + "\n" + StringUtils.gls("Share_Y_TT_Disabled") 
                  : StringUtils.gls("Share_Y_TT");
        }

        private ICommand savePngsCommand;
        /// <summary>
        /// Exports one PNG per time graph of every loaded file. The command parameter must be the
        /// GraphControl. The control is set to 980 by 640 for the export and set back to its
        /// earlier size after the loop. For each entry, the graph is drawn, captured, saved and
        /// switched off again.
        /// </summary>
        public ICommand SavePngsCommand
        {
            get
            {
                if (this.savePngsCommand == null)
                {
                    this.savePngsCommand =
                        new SimpleCommand("Save all time graphs to PNG",
                            o => { 
                                GraphControl gc = o as GraphControl;
                                Size orgSize = gc.RenderSize;
                                Size sz = new Size(980.0, 640.0);
                                gc.RenderSize = sz;
                                // The output folder is created if missing;
                                // Directory.CreateDirectory does nothing when it already exists.
                                Directory.CreateDirectory(@"c:\Temp\imgs");
                                foreach (ResultsDTO r in GraphTree)
                                {
                                    foreach (RoisDTO rt in r.RoisCollection)
                                    {
                                        foreach (TitlesDTO td in rt.Titles)
                                        {
                                          td.IsDrawn = true;
                                          // Running the dispatcher at SystemIdle lets the pending
                                          // layout and rendering of the newly drawn graph finish
                                          // before the bitmap is captured.
                                          this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new Action(delegate { }));
                                          RenderTargetBitmap rtb = gc.CopyGraphToClipboard();
                                          PngBitmapEncoder png = new PngBitmapEncoder();
                                          png.Frames.Add(BitmapFrame.Create(rtb));
                                          // The file name is the display title with each character
                                          // that is invalid in file names replaced by an
                                          // underscore, done by split and join. File.Create
                                          // overwrites, so two entries with the same title leave
                                          // only the later image.
                                          using (Stream stm = File.Create(@"c:\Temp\imgs\" + string.Join("_", td.DisplayTitle.Split(Path.GetInvalidFileNameChars())) + ".png"))
                                          {
                                            png.Save(stm);
                                          }
                                          td.IsDrawn = false;
                                          // The dispatcher is run again after switching the entry
                                          // off, so its removal settles before the next entry is
                                          // drawn.
                                          this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new Action(delegate { }));
                                        }
                                    }
                                }
                                gc.RenderSize = orgSize;
                            },
                                p => true);
                }
                return this.savePngsCommand;
            }
            set { this.savePngsCommand = value; }
        }

        /// <summary>
        /// Records the width of the ribbon group items panel containing the sender, keyed by the
        /// sender's name, in the RGSPWidths dependency property.
        /// </summary>
        public void OnRGSpSizeChanged(object sender, RoutedEventArgs e)
        {
            DependencyObject o = sender as DependencyObject;
            // Climbs the visual tree from the sender until it finds an element whose exact type is
            // RibbonGroupItemsPanel; subclasses do not match. If the sender is not a
            // DependencyObject or no such ancestor exists, nothing is recorded.
            while (o != null && !o.GetType().Equals(typeof(RibbonGroupItemsPanel)))
            {
                o = VisualTreeHelper.GetParent(o);
            }
            if (o != null)
            {
                FrameworkElement fe = sender as FrameworkElement;
                FrameworkElement rPan = (FrameworkElement)o;

                // The dictionary is read and written back through reflection on the public
                // property. Setting the same instance again passes through RGSPWidths_coerce,
                // which is what lets bindings see the changed entry. The sender's Name is the key,
                // so each sender needs its own name.
                PropertyInfo pi = this.GetType().GetProperty("RGSPWidths");
                Dictionary<string, double> rGSPWidths  = pi.GetValue(this) as Dictionary<string, double>;

                rGSPWidths[fe.Name] = rPan.ActualWidth;

                pi.SetValue(this, rGSPWidths);
            }
        }


        /// <summary>
        /// Holds widths keyed by element name. OnRGSpSizeChanged fills it, and the constructor
        /// seeds the ZoomCtrlSP entry.
        /// </summary>
        public Dictionary<string, double> RGSPWidths
        {
            get { return (Dictionary<string, double>)GetValue(RGSPWidthsProperty); }
            set { SetValue(RGSPWidthsProperty, value); }
        }

        /// <summary>
        /// The default value is one dictionary instance created with the metadata. The constructor
        /// and OnRGSpSizeChanged write into that instance until a different dictionary is assigned.
        /// </summary>
        public static readonly DependencyProperty RGSPWidthsProperty =
            DependencyProperty.Register(
                "RGSPWidths",
                typeof(Dictionary<string, double>),
                typeof(GraphViewerVM), new PropertyMetadata(new Dictionary<string, double>(), null, RGSPWidths_coerce));

        /// <summary>
        /// When the same dictionary instance is set again, the value is briefly cleared and set back
        /// so that the change is propagated to the view.
        /// </summary>
        private static object RGSPWidths_coerce(DependencyObject d, object baseValue)
        {
            // The comparison is by reference, so only setting the very same instance triggers the
            // null-then-back sequence; a different dictionary is accepted as is. SetCurrentValue
            // leaves the local value and any binding in place. The nested coerce calls do not
            // recurse further: the first passes null, and by the second the stored value is null,
            // so the reference check fails.
            if (baseValue != null)
            {
                if (d.GetValue(RGSPWidthsProperty) == (Dictionary<string, double>)baseValue)
                {
                    d.SetCurrentValue(RGSPWidthsProperty, null);
                    d.SetCurrentValue(RGSPWidthsProperty, baseValue);
                }
            }
            return baseValue;
        }
    }
}
