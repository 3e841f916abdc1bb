/*
 * Samples y = AdditiveConstant + Applitude·e^(DecayConstant·x)·sin(2·MoreMath.PI·Frequency·(x +
 * ConstantPhaseShift)) through the point-sampling base. Assignments to Interval are ignored, so
 * setting Frequency is what picks the sampling step. The Y range is taken from the decay envelope
 * at Start.
 */
using System;
using NewGraphViewer.Graph;

#nullable enable

namespace GraphViewer.Graph.Results
{
    // http://en.wikipedia.org/wiki/Damping#Damped_harmonic_oscillator
    public class DampedSineGraphData : AbstractPointGraphData
    {
        private double mInterval;
        public override double Interval
        {
            get
            {
                return mInterval;
            }

            set
            {
                // just ignore setting the value and always use what we need
            }
        }

        public double AdditiveConstant { get; set; }

        public double Applitude { get; set; }

        public double DecayConstant { get; set; }

        public double ConstantPhaseShift { get; set; }

        private double mFrequency;
        public double Frequency
        {
            get
            {
                return mFrequency;
            }

            set
            {
                mFrequency = value;
                int a;
                // mInterval is 0 until the first assignment, so the first product is 0, whose text
                // "0" parses and gives 0.21. Later results depend on whether Frequency times the
                // current step prints as an integer.
                if (int.TryParse((this.mFrequency * this.Interval).ToString(), out a))
                {
                    this.mInterval = 0.21;
                }
                else
                {
                    this.mInterval = 0.2;
                }
            }
        }

        public override double getY(double x)
        {
            // At x = -ConstantPhaseShift the angle is 0 and y equals AdditiveConstant.
            double lCycles = this.Frequency * (x + this.ConstantPhaseShift);
            double lAngle = 2.0 * MoreMath.PI * lCycles;

            return this.AdditiveConstant + this.Applitude * Math.Exp(this.DecayConstant * x) * Math.Sin(lAngle);
        }

        /// <summary>
        /// The envelope Applitude·e^(DecayConstant·Start) is placed below and above
        /// AdditiveConstant. With Applitude 2, DecayConstant 0 and AdditiveConstant 1, YStart here
        /// is -1 and YEnd below is 3.
        /// </summary>
        public override double YStart
        {
            get
            {
                // phase shift doesn't change Y
                return -(Math.Exp(this.DecayConstant * this.Start) * this.Applitude) + this.AdditiveConstant;
            }
            set
            {
            }
        }

        public override double YEnd
        {
            get
            {
                // phase shift doesn't change Y
                return (Math.Exp(this.DecayConstant * this.Start) * this.Applitude) + this.AdditiveConstant;
            }
            set
            {
            }
        }
    }
}
