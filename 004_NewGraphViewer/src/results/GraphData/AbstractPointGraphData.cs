/*
 * Turns a formula into points by sampling getY from Start to End in steps of Interval.
 */
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public abstract class AbstractPointGraphData : AbstractGraphData<System.Windows.Point>
    {
        public override IEnumerator<System.Windows.Point> GetEnumerator()
        {
            // Runs before every enumeration, so coefficients follow the current Series. Start 0,
            // End 1 and Interval 0.25 yield x = 0, 0.25, 0.5, 0.75 and 1; an End not above Start,
            // or an Interval that is not positive, yields nothing.
            computeCoefficients();

            if (End > Start && Interval > 0)
            {
                for (double lx = Start; lx <= End; lx += Interval)
                    yield return new System.Windows.Point { X = lx, Y = getY(lx) };
            }
        }

        public override double YStart
        {
            get
            {
                // Empty sampling gives 0; otherwise the whole sequence is sampled once to count
                // and again for Min.
                if (this.Count() < 1)
                    return 0;
                return this.Min(p => p.Y);
            }
            set { }
        }

        public override double YEnd
        {
            get
            {
                if (this.Count() < 1)
                    return 0;
                return this.Max(p => p.Y);
            }
            set { }
        }
    }
}
