/*
 * Describes a graph data set that can be enumerated and that raises collection-change
 * notifications. It holds X and Y units, start and end ranges, an interval, a key, a series title
 * and a colour number. It also has a coefficient list with a method that computes it and a getY
 * lookup by x.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GraphViewer.Graph.Results
{
    public interface IGraphData : IEnumerable, INotifyCollectionChanged
    {
        string XUnit { get; set; }
        string YUnit { get; set; }
        double Start { get; set; }
        double End { get; set; }
        double Interval { get; set; }
        double YStart { get; set; }
        double YEnd { get; set; }
        string Key { get; set; }
        string LineSeriesTitle { get; set; }
        int Colour { get; set; }

        List<double> Coefficients { get; set; }

        void computeCoefficients();

        double getY(double x);

    }
}
