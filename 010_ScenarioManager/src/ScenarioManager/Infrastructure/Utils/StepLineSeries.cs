/*
 * Draws a series as steps: each point is reached by a horizontal run at the previous Y followed by
 * a vertical jump, so (0,1),(2,3) becomes (0,1),(2,1),(2,3).
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;

namespace ScenarioManager.Infrastructure.Utils
{
	/// <summary>
	///     Line series that provides "step" curves.
	/// </summary>

	public class StepLineSeries : LineSeries
	{
		protected override void UpdateShapeFromPoints(IEnumerable<Point> ptsEnumerable)
		{
			var pts = ptsEnumerable.ToArray();
			// An empty series clears the points.
			SetValue(PointsProperty, pts.Any() ? createStepLineSeries(pts) : null);
		}
		private PointCollection createStepLineSeries(IReadOnlyList<Point> source)
		{
			var ptsCol = new PointCollection { source[0] };
			for (var i = 1; i < source.Count; i++)
			{
				var prevPoint = source[i - 1];
				ptsCol.Add(new Point(source[i].X, prevPoint.Y));
				ptsCol.Add(source[i]);
			}
			return ptsCol;
		}
	}
}
