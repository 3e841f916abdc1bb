/*
 * Polynomial series that passes order 3 to its base.
 */
namespace GraphViewer.Graph.Results
{
    public class CubicGraphData : AbstractPolynomialGraphData
    {
        public CubicGraphData()
            : base(3)
        {
        }
    }
}
