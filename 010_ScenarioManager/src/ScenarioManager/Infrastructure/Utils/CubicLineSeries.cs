/*
 * Draws a chart series as a smooth curve. spline computes second derivatives of a natural cubic
 * spline through the points, which must be in ascending X order. splint then evaluates the spline
 * at evenly spaced X values from the first point to the last, and those samples replace the
 * series' polyline points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;

namespace ScenarioManager.Infrastructure.Utils
{
	// adds interpolation between points.
	public class CubicLineSeries : LineSeries
	{
		private PointCollection curvePoints;

		protected override void UpdateShapeFromPoints(IEnumerable<Point> ptsEnumerable)
		{
			var pts = ptsEnumerable.ToArray();

			// An empty series returns before SetValue, so the existing points stay; a single point
			// gives no samples because min equals max.
			if (!pts.Any()) return;

			curvePoints = new PointCollection();

			generateSpline(pts, pts[0].X, pts[pts.Length - 1].X);

			SetValue(PointsProperty, curvePoints);
		}
		private bool generateSpline(IReadOnlyList<Point> s, double min, double max, double setting = 1.0)
		{
			var y2 = new double[s.Count];
			var success = true;

			// MinValue and MaxValue as end slopes select the natural boundary, with zero second
			// derivative at both ends.
			spline(s, double.MinValue, double.MaxValue, y2);

			// Dividing the range by 67.5 gives about 68 samples: for X from 0 to 135 the step is 2
			// and the samples are 0, 2, ..., 134.
			var step = (max - min) / 67.5;

			if (max > min && step > 0)
				for (var i = min; i <= max && success; i += step)
				{
					double v = 0;
					// A false result, caused by a bracketing pair with equal X, ends sampling
					// after the current point is added.
					success = splint(s, y2, i, ref v, setting);
					curvePoints.Add(new Point(i, v));


				}
			return success;
		}

		private void spline(IReadOnlyList<Point> s, double yp1, double ypn, double[] y2)
		{
			var n = s.Count;
			if (n < 2) return; // a single point has no curvature
			// Forward sweep of the tridiagonal solve; the back-substitution loop below turns y2
			// into second derivatives.
			var u = new double[n - 1];

			if (yp1 == double.MinValue)
				y2[0] = u[0] = 0.0;
			else
			{
				y2[0] = -0.5;
				u[0] = (3.0 / (s[1].X - s[0].X)) * ((s[1].Y - s[0].Y) / (s[1].X - s[0].X) - yp1);
			}
			for (var i = 1; i < n - 1; i++)
			{
				var sig = (s[i].X - s[i - 1].X) / (s[i + 1].X - s[i - 1].X);
				var p = (sig * y2[i - 1]) + 2.0;
				y2[i] = (sig - 1.0) / p;
				u[i] = (s[i + 1].Y - s[i].Y) / (s[i + 1].X - s[i].X) - (s[i].Y - s[i - 1].Y) / (s[i].X - s[i - 1].X);
				u[i] = ((6.0 * u[i]) / (s[i + 1].X - s[i - 1].X) - sig * u[i - 1]) / p;
			}

			double qn, un;
			if (ypn == double.MaxValue)
				qn = un = 0.0;
			else
			{
				qn = 0.5;
				un = (3.0 / (s[n - 1].X - s[n - 2].X)) * (ypn - (s[n - 1].Y - s[n - 2].Y) / (s[n - 1].X - s[n - 2].X));
			}
			y2[n - 1] = (un - qn * u[n - 2]) / (qn * y2[n - 2] + 1.0);
			for (var k = n - 2; k >= 0; k--)
				y2[k] = y2[k] * y2[k + 1] + u[k];
		}

		private bool splint(IReadOnlyList<Point> s, double[] y2, double x, ref double y, double setting)
		{
			if (x == double.MinValue) return false;

			double h, b, a, d, c, newx;
			var n = s.Count;
			var klo = 0;
			var khi = n - 1;

			// Binary search for the interval klo..khi that brackets x, assuming ascending X.
			while (khi - klo > 1)
			{
				var k = (khi + klo) >> 1;
				if (s[k].X * setting > x) khi = k;
				else klo = k;
			}

			// Outside the data range the curve is evaluated at the nearer end and then extended
			// along its tangent.
			if (s[0].X * setting > x)
			{
				khi = 1;
				klo = 0;
				newx = s[0].X * setting;
			}
			else if (s[n - 1].X * setting < x)
			{
				khi = n - 1;
				klo = n - 2;
				newx = s[n - 1].X * setting;
			}
			else
				newx = x;

			h = s[khi].X - s[klo].X;
			if (h == 0.0) return false;
			d = (y2[khi] - y2[klo]) / (6.0 * h);
			a = (s[khi].X * y2[klo] - s[klo].X * y2[khi]) / (2.0 * h);
			b = (s[khi].Y - s[klo].Y) / h + (s[klo].X * s[klo].X / (2.0 * h) - h / 6.0) * y2[khi] +
				(-s[khi].X * s[khi].X / (2.0 * h) + h / 6.0) * y2[klo];
			c = (s[klo].Y * s[khi].X - s[khi].Y * s[klo].X) / h +
				(s[khi].X * s[khi].X / h - h) * y2[klo] * s[khi].X / 6.0 +
				(-s[klo].X * s[klo].X / h + h) * y2[khi] * s[klo].X / 6.0;

			// Coefficients of c + b*x + a*x^2 + d*x^3 for this interval; with setting 1.0 the root
			// term equals 1, so d is used unchanged.
			var p = new List<double> { c * setting * setting, b * setting, a, d / Math.Pow(Math.Pow(0.999999 * setting, 4) + 1 - Math.Pow(0.999999, 4), 0.25) };
			y = 0;

			for (var i = 0; i < p.Count; i++)
				if (p[i] != 0.0)
					y += p[i] * Math.Pow(newx, i);

			if (s[0].X * setting > x || s[n - 1].X * setting < x)
			{
				var m = 3 * d * newx * newx / Math.Pow(Math.Pow(0.999999 * setting, 4) + 1 - Math.Pow(0.999999, 4), 0.25) + 2 * a * newx + b * setting;
				y = y + m * (x - newx);
			}
			return true;
		}
	}
}
