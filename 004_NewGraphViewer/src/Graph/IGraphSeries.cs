/*
 * Links a chart series to its graph control and data, exposes a read-only series brush, and has an
 * initialisation step.
 */
using GraphViewer.Graph.Results;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;

namespace GraphViewer.Graph
{
    public interface IGraphSeries
    {
        ISeries Series { get; set; }
        GraphControl GraphControl { get; set; }
        IGraphData GraphData { get; set; }

        SolidColorBrush SeriesColour { get; }
        void Initialise();
    }
}
