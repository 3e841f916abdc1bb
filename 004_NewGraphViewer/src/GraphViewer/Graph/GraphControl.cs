using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GraphViewer.Graph.Results;

namespace GraphViewer.Graph
{
    /// <summary>
    /// The chart of the graph viewer: holds the line series of the drawn graphs, keyed by their title's guid,
    /// with the X and Y axes the axis factory gives them.
    /// </summary>
    public class GraphControl : UserControl
    {
        private readonly Dictionary<string, LineGraphSeries> mSeries = new Dictionary<string, LineGraphSeries>();

        private readonly AxisCreationFactory mAxisFactory = new AxisCreationFactory();

        public GraphControl()
        {
            Chart = new Chart();
            Content = Chart;
        }

        public Chart Chart { get; private set; }

        /// <summary>
        /// Raised when a graph is to be closed, with its guid; the view model clears the title's IsDrawn.
        /// </summary>
        public event Action<string> GraphClosed;

        /// <summary>
        /// Raised when a graph becomes the selected one, with its guid.
        /// </summary>
        public event Action<string> GraphSelected;

        public double XZoomLeftValue { get; set; }

        public double XZoomRightValue { get; set; }

        public Color LineColour { get; set; }

        private string mSelectedGraph;
        public string SelectedGraph
        {
            get
            {
                return mSelectedGraph;
            }
            set
            {
                mSelectedGraph = value;
                foreach (var pair in mSeries)
                {
                    ((LineSeries)pair.Value.Series).Opacity = value == null || pair.Key == value ? 1.0 : 0.6;
                }
            }
        }

        public IEnumerable<string> DisplayedGraphs
        {
            get { return mSeries.Keys; }
        }

        public double CheckForNearlyZero(double value)
        {
            return Math.Abs(value) < 1e-10 ? 0.0 : value;
        }

        public void AddGraphSeries(LineGraphSeries series, Defaults defaults, string guid)
        {
            Remove(new[] { guid });
            IGraphData data = series.GraphData;
            if (data.Colour < 0)
            {
                data.Colour = ColourSelector.ColourIndex;
                ColourSelector.GetNextColour();
            }
            series.Initialise();
            var line = (LineSeries)series.Series;
            line.IndependentAxis = addAxis(mAxisFactory.GetXAxis(data));
            line.DependentRangeAxis = addAxis(mAxisFactory.GetYAxis(data));
            line.BorderThickness = new Thickness(defaults.CurveLineThickness);
            line.FontSize = defaults.LegendFontSize > 0 ? defaults.LegendFontSize : line.FontSize;
            mSeries[guid] = series;
            Chart.Series.Add(line);
        }

        private System.Windows.Controls.DataVisualization.Charting.Axis addAxis(System.Windows.Controls.DataVisualization.Charting.Axis axis)
        {
            if (!Chart.Axes.Contains(axis))
            {
                Chart.Axes.Add(axis);
            }
            return axis;
        }

        public void Remove(string[] guids)
        {
            foreach (var guid in guids)
            {
                if (guid != null && mSeries.TryGetValue(guid, out var series))
                {
                    Chart.Series.Remove(series.Series);
                    mSeries.Remove(guid);
                    var data = series.GraphData;
                    mAxisFactory.GetYViewModel(data).RemoveMaxMin(data.YStart, data.YEnd);
                }
            }
            var usedAxes = mSeries.Values.Select(s => (LineSeries)s.Series)
                .SelectMany(l => new[] { l.IndependentAxis, l.DependentRangeAxis }).ToList();
            foreach (var axis in Chart.Axes.Where(a => !usedAxes.Contains(a)).ToList())
            {
                Chart.Axes.Remove(axis);
            }
            if (mSeries.Count == 0)
            {
                mAxisFactory.Clear();
            }
        }

        /// <summary>
        /// Closes the graph through its title; with selectNext, the last graph still drawn becomes the selected one.
        /// </summary>
        public void removeGraphCoordinator(string guid, bool selectNext)
        {
            GraphClosed?.Invoke(guid);
            Remove(new[] { guid });
            if (selectNext && mSeries.Count > 0)
            {
                SelectedGraph = mSeries.Keys.Last();
                GraphSelected?.Invoke(SelectedGraph);
            }
        }

        /// <summary>
        /// Puts a line (a graph's high or low line) on the chart against the axes of the graph keyed by guid, or takes it off.
        /// </summary>
        public void ShowOnAxesOf(string guid, LineSeries line, bool show)
        {
            Chart.Series.Remove(line);
            if (show && guid != null && mSeries.TryGetValue(guid, out var graph))
            {
                line.IndependentAxis = ((LineSeries)graph.Series).IndependentAxis;
                line.DependentRangeAxis = ((LineSeries)graph.Series).DependentRangeAxis;
                Chart.Series.Add(line);
            }
        }

        public void SetSeriesTitle(string guid, string title)
        {
            if (guid != null && mSeries.TryGetValue(guid, out var series))
            {
                ((LineSeries)series.Series).Title = title;
            }
        }

        public void ShowGridLines(bool show)
        {
            foreach (var axis in Chart.Axes.OfType<DisplayAxis>())
            {
                axis.ShowGridLines = show;
            }
        }

        /// <summary>
        /// Renders the chart to a bitmap and puts it on the clipboard.
        /// </summary>
        public RenderTargetBitmap CopyGraphToClipboard()
        {
            var size = RenderSize;
            Measure(size);
            Arrange(new Rect(size));
            var bitmap = new RenderTargetBitmap(Math.Max(1, (int)size.Width), Math.Max(1, (int)size.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            Clipboard.SetImage(bitmap);
            return bitmap;
        }
    }

    /// <summary>
    /// A graph drawn as a toolkit line series of its data's points.
    /// </summary>
    public class LineGraphSeries : AbstractGraphSeries
    {
        private LineSeries mLineSeries = new LineSeries { IndependentValuePath = "X", DependentValuePath = "Y" };

        public LineGraphSeries(GraphControl graphControl)
        {
            GraphControl = graphControl;
        }

        public override ISeries Series
        {
            get { return mLineSeries; }
            set { mLineSeries = (LineSeries)value; }
        }

        public override IGraphData GraphData
        {
            get
            {
                return mGraphData;
            }
            set
            {
                mGraphData = value;
                mLineSeries.Title = value.LineSeriesTitle;
                mLineSeries.ItemsSource = value;
            }
        }

        public override void Initialise()
        {
            seriesColour = ColourSelector.GetBrushByIndex(Math.Max(mGraphData.Colour, 0));
            mLineSeries.Background = seriesColour;
            mLineSeries.Foreground = seriesColour;
        }
    }
}
