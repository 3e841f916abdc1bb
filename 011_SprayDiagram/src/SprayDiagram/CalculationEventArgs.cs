using System;

namespace SprayDiagram
{
    public class CalculationEventArgs : EventArgs
    {
        // Fraction of the calculation done, 0 to 1.
        public double percent;

        public CalculationEventArgs(double percent)
        {
            this.percent = percent;
        }
    }
}
