/*
 * Something that can display a graph at a physical point and report whether it has one.
 */
using System.Diagnostics.Contracts;
using System.Windows;

namespace GraphViewer.Graph
{
    public interface IDisplayGraph
    {
        void DisplayGraph(Point physicalPoint);
        bool HasGraph();
    }
}
