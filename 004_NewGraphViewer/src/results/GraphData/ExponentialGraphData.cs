/*
 * Samples y = AdditiveConstant + Amplitude·e^(GrowthConstant·x).
 */
using System;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public class ExponentialGraphData : AbstractPointGraphData
    {
        public double AdditiveConstant { get; set; }

        public double Amplitude { get; set; }

        public double GrowthConstant { get; set; }

        /// <summary>
        /// YStart and YEnd are the curve's values at Start and End, not a sorted minimum and
        /// maximum, so a falling curve makes YStart the larger. AdditiveConstant 1, Amplitude 2 and
        /// GrowthConstant 0 give 3 for both.
        /// </summary>
        public override double YStart
        {
            get
            {
                return this.AdditiveConstant + this.Amplitude * Math.Exp(this.GrowthConstant * this.Start);
            }
            set
            {
            }
        }

        public override double YEnd
        {
            get
            {
                return this.AdditiveConstant + this.Amplitude * Math.Exp(this.GrowthConstant * this.End);
            }
            set
            {
            }
        }

        public override double getY(double x)
        {
            return this.AdditiveConstant + this.Amplitude * Math.Exp(this.GrowthConstant * x);
        }
    }
}
