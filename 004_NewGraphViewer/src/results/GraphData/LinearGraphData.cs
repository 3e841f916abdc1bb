using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public class LinearGraphData : AbstractPointGraphData
    {
        private List<double> m = new List<double>();
        private List<double> c = new List<double>();

        /// <summary>
        /// Piecewise-linear through Series, which must be sorted by X and hold at least two points.
        /// Outside the data, the first or last segment is extended.
        /// </summary>
        public override double getY(double x)
        {
            int P = this.Series.Count;
            int my_min = 0;
            int my_max = P - 1;

            while (my_max - my_min > 1)
            {
                int PP = (my_max + my_min) >> 1; // Average without possible overflow.
                if (this.Series[PP].X > x)
                {
                    my_max = PP;
                }
                else
                {
                    my_min = PP;
                }
            }

            if (this.Series[0].X > x)
            {
                my_max = 1;
                my_min = 0;
            }
            else if (this.Series[P - 1].X < x)
            {
                my_max = P - 1;
                my_min = P - 2;
            }

            // y=mx+c
            return this.m[my_min] * x + this.c[my_min];
        }

        // Coefficients are based on each previous and current point set
        // this gets called every time.
        public override void computeCoefficients()
        {
            // getY reads m and c directly, so this must run before it; enumeration does that.
            this.m.Clear();
            this.c.Clear();

            for (int P = 1; P < this.Series.Count; P++)
            {
                // calc m, c for m X + c which go between old and new points
                this.m.Add((this.Series[P].Y - this.Series[P - 1].Y) / (this.Series[P].X - this.Series[P - 1].X));
                // Example: points (0,0), (2,4), (3,4) give m = [2, 0] and c = [0, 4], so getY(1) =
                // 2.
                this.c.Add(this.Series[P].Y - this.Series[P].X * m.Last());
            }
        }
    }
}
