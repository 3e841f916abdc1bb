/*
 * Turns result titles into chart series on the main window's graph control and plays an animated
 * movie of distance graphs. Static titles arrive through property-change handlers. When IsDrawn
 * turns on, points are loaded from the results file if absent, Y extremes (and X extremes for
 * envelopes) are recorded, a HighLowController is attached and the series is added; when it turns
 * off, the series and its extremes are removed. A movie title instead builds one series from its
 * first frame. A BackgroundWorker then paces through the frames while ProgressChanged swaps each
 * frame's downsampled points into that same series.
 */
using GraphViewer.Graph;
using GraphViewer.Graph.Results;
using NewGraphViewer;
using NewGraphViewer.Properties;
using ResultReader;
using ResultReader.BO;
using ResultReader.DTO;
using StringResources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace GraphViewer.Controllers
{
    /// <summary>
    /// Tied to one MainWindow. The movie fields below hold a single movie at a time, so starting
    /// another movie overwrites them.
    /// </summary>
    public class GraphController
    {
        /// <summary>
        /// The movie currently being animated. It is set when a movie's IsDrawn turns true and is
        /// read by the worker callbacks and ShowMovieGraph.
        /// </summary>
        private MovieTitlesDTO mMovieTitlesDTO;
        private MainWindow mWindow;
        /// <summary>
        /// Plays movie frames off the UI thread. Its progress and completion events are raised back
        /// on the thread that started it, where the chart may be touched.
        /// </summary>
        private BackgroundWorker mWorker = new BackgroundWorker();
        /// <summary>
        /// Shared by both worker sides: ProgressChanged restarts it when a frame is drawn, and
        /// DoWork reads it to pace the next frame.
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Series data of the running movie. Each frame replaces its points instead of adding a new
        /// series.
        /// </summary>
        private SimpleGraphData mMovieGraphData;
        public GraphController(MainWindow window)
        {
            mWindow = window;
            // Progress reports carry the frames, and cancellation lets a switched-off movie stop
            // between frames.
            mWorker.WorkerReportsProgress = true;
            mWorker.WorkerSupportsCancellation = true;

            mWorker.DoWork += mWorker_DoWork;
            mWorker.RunWorkerCompleted += mWorker_RunWorkerCompleted;
            mWorker.ProgressChanged += mWorker_ProgressChanged;
        }
        /// <summary>
        /// Runs on the UI thread once per reported frame. ProgressPercentage holds the frame index,
        /// not a percentage, and UserState holds that frame's point collection. The stopwatch is
        /// restarted before redrawing, so the worker's pacing counts from this redraw.
        /// </summary>
        private void mWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            mMovieTitlesDTO.Progress = e.ProgressPercentage;
            var lPoints = e.UserState as ObservableCollection<XYDto>;

            stopWatch.Restart();
            var lList = GetPoints(lPoints);
            mMovieGraphData.ReplacePoints(lList);
            stopWatch.Stop();
        }

        /// <summary>
        /// Downsamples a frame for animation. Up to 100 points are kept as they are; above that,
        /// every lSkip-th point is taken, with lSkip = Count / 50, so no frame yields more than 100
        /// points. For example, 1000 points gives lSkip 20 and indices 0, 20, ..., 980, which is 50
        /// points; 101 points gives lSkip 2 and 51 points. A null collection throws on Count.
        /// </summary>
        private static List<Point> GetPoints(ObservableCollection<XYDto> lPoints)
        {
            var lList = new List<Point>();

            int lSkip = 1;

            if (lPoints.Count > 100)
            {
                lSkip = lPoints.Count / 50;
                if (lSkip == 0)
                {
                    lSkip = 1;
                }
            }

            for (int i = 0; i < lPoints.Count; i = i + lSkip)
            {
                lList.Add(new Point(lPoints[i].X, lPoints[i].Y));
            }
            return lList;
        }

        /// <summary>
        /// Called on the UI thread when the frame loop ends, either after the last frame or after a
        /// cancel. If the loop was cancelled while the current movie is still marked drawn, the
        /// worker is started again for that movie from its first frame and nothing is torn down.
        /// </summary>
        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled && mMovieTitlesDTO.IsDrawn)
            {
                mWorker.RunWorkerAsync(mMovieTitlesDTO);
                return;
            }
            // Teardown: the view model allows showing again, the movie is marked undrawn, and its
            // series is removed by Guid.
            mWindow.GraphViewerVM.DistanceGraphVM.ShowingMovie = false;
            mWindow.GraphViewerVM.DistanceGraphVM.CanShowGraph = true;
            mMovieTitlesDTO.IsDrawn = false;

            mWindow.GraphControl.Remove(new[] { mMovieTitlesDTO.Guid });

            // Makes WPF re-query CanExecute so command-bound buttons reflect the changed flags now
            // rather than on the next input event.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Worker thread. It walks the frames in order and stops before a frame when a cancel is
        /// pending. Each frame is passed to ProgressChanged with its index j. The thread then
        /// sleeps so frames are about 150 ms apart, counted from the stopwatch's last restart: 40
        /// ms elapsed gives a 110 ms sleep, and 200 ms elapsed gives no sleep.
        /// </summary>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var lDTO = e.Argument as MovieTitlesDTO;
            var lWorker = sender as BackgroundWorker;
            stopWatch.Start();
            long lElapsed;
            int lSleep;
            int j = 0;
            foreach (var lTDTO in lDTO.DistanceGraphDTOs)
            {
                if (lWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                // ReportProgress only queues the UI callback, so the frame may still be drawing
                // while the sleep below is worked out.
                lWorker.ReportProgress(j++, lTDTO.XYData);
                lElapsed = stopWatch.ElapsedMilliseconds;
                if (lElapsed > 150)
                {
                    lSleep = 0;
                }
                else
                {
                    lSleep = 150 - (int)lElapsed;
                }
                Thread.Sleep(lSleep);
            }
        }
        /// <summary>
        /// Builds the single series that the movie animates. The Y limits span every frame, so the
        /// axis stays fixed while frames change; the X limits and the initial points come from the
        /// first frame only. mMovieTitlesDTO must already refer to the movie, because its Guid keys
        /// the series. No frames makes First() throw, and a frame without points makes Max/Min
        /// throw.
        /// </summary>
        internal SimpleMovieGraphData ShowMovieGraph(MovieTitlesDTO lDto)
        {
            var lTDTO = lDto.DistanceGraphDTOs.First();
            var lList = GetPoints(lTDTO.XYData);


            double lMaxY = double.MinValue;
            double lMinY = double.MaxValue;

            foreach (var lt in lDto.DistanceGraphDTOs)
            {
                var lTemp = lt.XYData.Select(p => p.Y);
                var lMax = lTemp.Max();
                var lMin = lTemp.Min();
                if (lMax > lMaxY)
                {
                    lMaxY = lMax;
                }
                if (lMin < lMinY)
                {
                    lMinY = lMin;
                }
            }
            var lSimpleGraphData = new SimpleMovieGraphData()
            {
                YStart = lMinY,
                YEnd = lMaxY
            };

            // Cuts the text from the first space up to " for" out of the title. For "Velocity xyz
            // for Pipe 3", the space is at index 8 and " for" at 12, so Remove(8, 4) leaves
            // "Velocity for Pipe 3". A title without " for" makes Remove throw
            // ArgumentOutOfRangeException.
            var lIndexOfStartingBracket = lTDTO.DisplayTitle.IndexOf(" ");
            var lIndexOfEndingBracket = lTDTO.DisplayTitle.IndexOf(" for");
            lSimpleGraphData.LineSeriesTitle = "Movie: " + lTDTO.DisplayTitle.Remove(lIndexOfStartingBracket, lIndexOfEndingBracket - lIndexOfStartingBracket);
            lSimpleGraphData.YUnit = lTDTO.YData.key;
            lSimpleGraphData.XUnit = lTDTO.XData.key;

            var lXValues = lTDTO.XYData.Select(p => p.X);
            var lMaxX = lXValues.Max();
            var lMinX = lXValues.Min();
            // Compared against the extreme double values, these end up equal to the first frame's
            // X maximum and minimum.
            var lMaxX1 = double.MinValue;
            var lMinX1 = double.MaxValue;
            if (lMaxX > lMaxX1)
            {
                lMaxX1 = lMaxX;
            }
            if (lMinX < lMinX1)
            {
                lMinX1 = lMinX;
            }

            lSimpleGraphData.Start = lMinX1;
            lSimpleGraphData.End = lMaxX1;

            lSimpleGraphData.AddPoints(lList);
            // Zooms the X axis to the first frame's full span before the series is added.
            mWindow.GraphControl.XZoomLeftValue = lSimpleGraphData.Start;
            mWindow.GraphControl.XZoomRightValue = lSimpleGraphData.End;
            var lLineGraphSeries = new LineGraphSeries(mWindow.GraphControl);
            lLineGraphSeries.GraphData = lSimpleGraphData;


            // Copies the user's saved chart settings. Unlike ShowGraph, this copy also passes the
            // legend, zoom bar and shared-Y-axis options.
            var lDefaults = new Defaults();
            var lDef = Settings.Default;

            lDefaults.XAxisFontSize = lDef.XAxisFontSize;
            lDefaults.XAxisLabelFontSize = lDef.XAxisLabelFontSize;
            lDefaults.XAxisFontFamily = lDef.XAxisFontFamily;
            lDefaults.XAxisFontWeight = lDef.XAxisFontWeight;
            lDefaults.XAxisFontStyle = lDef.XAxisFontStyle;

            lDefaults.YAxisFontSize = lDef.YAxisFontSize;
            lDefaults.YAxisLabelFontSize = lDef.YAxisLabelFontSize;
            lDefaults.YAxisFontFamily = lDef.YAxisFontFamily;
            lDefaults.YAxisFontWeight = lDef.YAxisFontWeight;
            lDefaults.YAxisFontStyle = lDef.YAxisFontStyle;

            lDefaults.AnnotationFontSize = (int)lDef.AnnotationFontSize;
            lDefaults.AnnotationFontFamily = lDef.AnnotationFontFamily;
            lDefaults.AnnotationFontWeight = lDef.AnnotationFontWeight;
            lDefaults.AnnotationFontStyle = lDef.AnnotationFontStyle;

            lDefaults.CurveLineThickness = lDef.CurveLineThickness;
            lDefaults.LegendFontSize = lDef.LegendFontSize;

            lDefaults.ShowLegend = lDef.ShowLegend;
            lDefaults.ShowZoomBars = lDef.ShowZoomBars;

            lDefaults.ShareYAxes = lDef.ShareYAxes;
            lDefaults.ColourMatchYGrid = lDef.ColourMatchYGrid;
            lDefaults.ShowXGrid = lDef.ShowXGrid;
            lDefaults.ShowYGrid = lDef.ShowYGrid;
            lDefaults.XGridLineThickness = lDef.XGridLineThickness;
            lDefaults.YGridLineThickness = lDef.YGridLineThickness;
            // Keyed by the movie's Guid, which is how the completion handler later removes it.
            mWindow.GraphControl.AddGraphSeries(lLineGraphSeries, lDefaults, mMovieTitlesDTO.Guid);

            mWindow.GraphControl.LineColour = Color.FromRgb(00, 73, 158);
            // The caller keeps this as mMovieGraphData so ProgressChanged can replace its points
            // frame by frame.
            return lSimpleGraphData;
        }
        /// <summary>
        /// Handles property changes of movie titles; only IsDrawn matters. Switching on makes the
        /// title the current movie, loads any frame whose points are still null from its results
        /// file, builds the series and starts the worker unless it is already busy. Switching off
        /// only requests cancellation; teardown happens in the completion handler.
        /// </summary>
        internal void lTdto_MoviePropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName.Equals("IsDrawn"))
            {
                var lDto = sender as MovieTitlesDTO;
                if (lDto.IsDrawn)
                {
                    mMovieTitlesDTO = lDto;
                    foreach (var lTDTO in mMovieTitlesDTO.DistanceGraphDTOs)
                    {
                        if (lTDTO.XYData == null)
                        {
                            var lReader = new ResultReader.BO.ResultReader(lTDTO.FilePath, null);
                            lReader.GetPointsForTitle(lTDTO);
                        }
                    }

                    mMovieGraphData = ShowMovieGraph(mMovieTitlesDTO);
                    if (!mWorker.IsBusy)
                    {
                        mWorker.RunWorkerAsync(mMovieTitlesDTO);
                    }
                }
                else
                {
                    mWorker.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Entry point for pressure-envelope titles. It passes isPressureEnvelope = true, so points
        /// are read with the envelope reader and the X range is widened as well.
        /// </summary>
        internal void lTdtoEnvelope_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TitlesDTO lDto = sender as TitlesDTO;
            Handle_TitlesDto_PropertyChanged(lDto, e.PropertyName, true);
        }

        /// <summary>
        /// Common exit when a title has no points. NotifyChanged is set back to true and the wait
        /// cursor is cleared whether or not the message is shown.
        /// </summary>
        private void noPointsHandler(TitlesDTO lTitlesDto)
        {
            lTitlesDto.NotifyChanged = true;
            Mouse.OverrideCursor = null;

            // A second test is required to check if the message has already been displayed.  This can occur during a file reload
            // when a previously plotted dataset is no longer in the results file...
            if (lTitlesDto.IsDrawn)
            {
                MessageBox.Show(
                    StringUtils.gls("NoPointsInGraph"),
                    "PIPENET Graph Viewer",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);

                lTitlesDto.IsDrawn = false;
            }
        }

        /// <summary>
        /// Entry point for ordinary titles, with the same handling as the envelope entry but
        /// isPressureEnvelope false.
        /// </summary>
        internal void lTdto_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TitlesDTO lDto = sender as TitlesDTO;
            Handle_TitlesDto_PropertyChanged(lDto, e.PropertyName, false);
        }
        /// <summary>
        /// Central handler for a static title. The empty-data check runs for every property name,
        /// so a title whose loaded data is empty is reported and switched off on any change; the
        /// rest reacts only to IsDrawn. Points stay null until the title is first drawn; they are
        /// then read once and cached on the DTO, so later redraws skip the file. Errors are caught
        /// here and shown in a message box instead of reaching the setter that raised the event.
        /// </summary>
        private void Handle_TitlesDto_PropertyChanged(TitlesDTO lTitlesDto, string propertyName, bool isPressureEnvelope)
        {
            if (lTitlesDto.XYData != null && lTitlesDto.XYData.Count() == 0)
            {

                noPointsHandler(lTitlesDto);
                return;
            }
            try
            {
                if (propertyName.Equals("IsDrawn"))
                {
                    if (lTitlesDto.IsDrawn)
                    {
                        // The wait cursor covers the file read and the series build. It is cleared
                        // after the graph is shown or when no points are found.
                        Mouse.OverrideCursor = Cursors.Wait;
                        if (lTitlesDto.XYData == null)
                        {

                            var reader = new ResultReader.BO.ResultReader(
                                lTitlesDto.FilePath, null);

                            // Envelope titles are read with a different reader call from ordinary
                            // titles.
                            if (isPressureEnvelope)
                            {
                                reader.GetPointsForEnvelopeTitle(lTitlesDto);
                            }
                            else
                            {
                                reader.GetPointsForTitle(lTitlesDto);
                            }


                            if (lTitlesDto.XYData.Count() == 0)
                            {
                                noPointsHandler(lTitlesDto);
                                return;
                            }
                            // Subscribes a HighLowController so that the title's ShowHigh and
                            // ShowLow changes draw the high and low lines.
                            var lController = new HighLowController(mWindow);
                            lTitlesDto.PropertyChanged += lController.lTdto_PropertyChanged;

                        }
                        // isHighLowNotSet is cleared after subscribing, so later redraws of this
                        // title do not attach another controller through this branch.
                        if (lTitlesDto.isHighLowNotSet)
                        {
                            var lController = new HighLowController(mWindow);
                            lTitlesDto.PropertyChanged += lController.lTdto_PropertyChanged;
                            lTitlesDto.isHighLowNotSet = false;
                        }

                        // Extremes are recorded before drawing: HighValue, LowValue and the Y axis
                        // data always, and the X range only for envelopes.
                        setYMaxMin(lTitlesDto);
                        if (isPressureEnvelope)
                        {
                            setXMaxMin(lTitlesDto);
                        }

                        lTitlesDto.InitialiseHighLowData();
                        ShowGraph(lTitlesDto);




                        Mouse.OverrideCursor = null;
                    }
                    else
                    {
                        // The series is removed first, then the recorded Y extremes. removeMaxMin
                        // recomputes them from XYData, which is still cached on the DTO.
                        HideGraph(lTitlesDto);
                        removeMaxMin(lTitlesDto);
                    }

                    // Refreshes the view model's list of displayed titles after every IsDrawn
                    // change.
                    var lVM = this.mWindow.DataContext as GraphViewerVM;
                    lVM.UpdateDisplayedTitles();

                    // If the currently selected graph in the ViewModel is the graph for the item just altered, make sure the buttons are correctly set.

                    if (lVM.SelectedGraph == lTitlesDto)
                    {
                        // An undrawn selected title clears the selection in all three tree views
                        // and re-enables showing. A drawn one allows only removal.
                        if (!lTitlesDto.IsDrawn)
                        {
                            TreeViewHelper.deSelectItem(mWindow.TimeGraphs.treeViewGraphs);
                            TreeViewHelper.deSelectItem(mWindow.DistanceGraphs.treeViewGraphsDistance);
                            TreeViewHelper.deSelectItem(mWindow.PressureEnvelope.treeViewGraphsDistance);
                            lVM.CanRemoveGraph = false;
                            lVM.CanShowGraph = true;
                        }
                        else
                        {
                            lVM.CanRemoveGraph = true;
                            lVM.CanShowGraph = false;
                        }

                    }


                }
            }
            catch (OutOfMemoryException)
            {
                // Reading a large results file can run out of memory. A specific message is shown
                // and NotifyChanged is restored.
                MessageBox.Show(StringUtils.gls("Results_File_Too_Big"));
                lTitlesDto.NotifyChanged = true;
            }
            catch (Exception ex)
            {
                // Any other failure gets the same recovery as the no-points path, plus the
                // exception's message.
                lTitlesDto.NotifyChanged = true;
                Mouse.OverrideCursor = null;
                MessageBox.Show(
                    ex.Message, "PIPENET Graph Viewer",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void removeMaxMin(TitlesDTO title)
        {
            removeYMaxMin(title);
        }

        /// <summary>
        /// Recomputes from XYData the extremes that setYMaxMin registered and removes them from the
        /// title's Y axis data. A null or empty XYData throws.
        /// </summary>
        private void removeYMaxMin(TitlesDTO title)
        {
            var lYs = title.XYData.Select(p => p.Y);
            var lMax = lYs.Max();
            var lMin = lYs.Min();

            title.YData.RemoveMaxMin(lMin, lMax);
        }

        private void setMaxMin(ref TitlesDTO title)
        {
            setYMaxMin(title);
            setXMaxMin(title);
        }

        /// <summary>
        /// Widens the title's X range to include its data but never narrows it. It then sets the
        /// interval to the span divided by the point count minus one. For example, a 0..10 range
        /// with 6 points spanning 2..12 becomes 0..12 with interval 12 / 5 = 2.4. A single point
        /// gives interval 1.
        /// </summary>
        private static void setXMaxMin(TitlesDTO title)
        {
            var lYs = title.XYData.Select(p => p.X);
            var lMax = lYs.Max();
            var lMin = lYs.Min();

            if (title.XData.Start > lMin)
            {
                title.XData.Start = lMin;
            }
            if (title.XData.End < lMax)
            {
                title.XData.End = lMax;
            }

            if (lYs.Count() > 1)
            {
                title.XData.Interval = (title.XData.End - title.XData.Start) / (lYs.Count() - 1);
            }
            else
            {
                title.XData.Interval = 1;
            }
        }

        /// <summary>
        /// Stores the title's Y extremes as HighValue and LowValue and registers them with its Y
        /// axis data, maximum first.
        /// </summary>
        private static void setYMaxMin(TitlesDTO title)
        {
            var lYs = title.XYData.Select(p => p.Y);
            var lMax = lYs.Max();
            var lMin = lYs.Min();
            title.HighValue = lMax;
            title.LowValue = lMin;

            title.YData.AddMaxMin(lMax, lMin);
        }

        /// <summary>
        /// Adds a static title as a full-resolution series, with no downsampling as movie frames
        /// get. The series is keyed by the title's Guid and becomes the selected graph. The X
        /// limits and interval come from XGraphLimits, not from the points. The point list is a
        /// lazy query over XYData that AddPoints enumerates.
        /// </summary>
        internal SimpleGraphData ShowGraph(TitlesDTO lTilesItem)
        {
            var lList = lTilesItem.XYData.Select(xy => new Point(xy.X, xy.Y));
            var lSimpleGraphData = new SimpleGraphData();
            lSimpleGraphData.LineSeriesTitle = lTilesItem.DisplayLabelledTitle;
            lSimpleGraphData.YUnit = lTilesItem.YData.key;
            lSimpleGraphData.XUnit = lTilesItem.XData.key;

            lSimpleGraphData.Start = lTilesItem.XGraphLimits.Start;
            lSimpleGraphData.End = lTilesItem.XGraphLimits.End;
            lSimpleGraphData.Interval = lTilesItem.XGraphLimits.Interval;

            lSimpleGraphData.AddPoints(lList);

            var lLineGraphSeries = new LineGraphSeries(mWindow.GraphControl);
            lLineGraphSeries.GraphData = lSimpleGraphData;

            // Same settings copy as the movie path, minus the legend, zoom bar and shared-Y-axis
            // options.
            var lDefaults = new Defaults();

            var lDef = Settings.Default;

            lDefaults.XAxisFontSize = lDef.XAxisFontSize;
            lDefaults.XAxisLabelFontSize = lDef.XAxisLabelFontSize;
            lDefaults.XAxisFontFamily = lDef.XAxisFontFamily;
            lDefaults.XAxisFontWeight = lDef.XAxisFontWeight;
            lDefaults.XAxisFontStyle = lDef.XAxisFontStyle;
            lDefaults.ShowXGrid = lDef.ShowXGrid;
            lDefaults.XGridLineThickness = lDef.XGridLineThickness;

            lDefaults.YAxisFontSize = lDef.YAxisFontSize;
            lDefaults.YAxisLabelFontSize = lDef.YAxisLabelFontSize;
            lDefaults.YAxisFontFamily = lDef.YAxisFontFamily;
            lDefaults.YAxisFontWeight = lDef.YAxisFontWeight;
            lDefaults.YAxisFontStyle = lDef.YAxisFontStyle;
            lDefaults.ShowYGrid = lDef.ShowYGrid;
            lDefaults.ColourMatchYGrid = lDef.ColourMatchYGrid;
            lDefaults.YGridLineThickness = lDef.YGridLineThickness;

            lDefaults.AnnotationFontSize = (int)lDef.AnnotationFontSize;
            lDefaults.AnnotationFontFamily = lDef.AnnotationFontFamily;
            lDefaults.AnnotationFontWeight = lDef.AnnotationFontWeight;
            lDefaults.AnnotationFontStyle = lDef.AnnotationFontStyle;

            lDefaults.CurveLineThickness = lDef.CurveLineThickness;
            lDefaults.LegendFontSize = lDef.LegendFontSize;


            mWindow.GraphControl.AddGraphSeries(lLineGraphSeries, lDefaults, lTilesItem.Guid);
            mWindow.GraphControl.SelectedGraph = lTilesItem.Guid;
            return lSimpleGraphData;
        }
        /// <summary>
        /// Removes the series registered under the title's Guid. The Y extremes are dropped
        /// separately by removeMaxMin.
        /// </summary>
        internal void HideGraph(TitlesDTO lTilesItem)
        {
            mWindow.GraphControl.Remove(new[] { lTilesItem.Guid });
        }
        private static SolidColorBrush[] mBrushes = new SolidColorBrush[] 
        {
	        Brushes.DarkBlue,
            Brushes.DarkCyan,
            Brushes.DarkGoldenrod,
            Brushes.DarkGreen,
            Brushes.DarkKhaki,
            Brushes.DarkMagenta,
            Brushes.DarkOliveGreen,
            Brushes.DarkOrange,
            Brushes.DarkOrchid,
            Brushes.DarkRed,
            Brushes.DarkSalmon,
            Brushes.DarkSeaGreen,
            Brushes.DarkSlateBlue,
            Brushes.DarkSlateGray,
            Brushes.DarkTurquoise,
            Brushes.DarkViolet
        };
    }

}
