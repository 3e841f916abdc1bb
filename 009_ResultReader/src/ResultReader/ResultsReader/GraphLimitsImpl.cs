/*
 * Write-once holder for a graph's start, end and interval: the first setGraphLimits call stores
 * them and every later call is ignored, so they stay fixed for the life of the instance.
 */
namespace ResultReader
{
    public class GraphLimitsImpl : IGraphLimits
    {
        private bool mIsInitialised { get; set; }

        public double Start { get; private set; }

        public double End { get; private set; }

        public double Interval { get; private set; }

        public bool AreLimitsInitialised { get { return mIsInitialised; } private set { mIsInitialised = value; } }

        /// <summary>
        /// No check is made that s is below e; before the first call all three values read 0.
        /// </summary>
        public void setGraphLimits(double s, double e, double i)
        {
            if (!this.AreLimitsInitialised)
            {
                this.Start = s;
                this.End = e;
                this.Interval = i;
                this.AreLimitsInitialised = true;
            }
        }
    }
}
