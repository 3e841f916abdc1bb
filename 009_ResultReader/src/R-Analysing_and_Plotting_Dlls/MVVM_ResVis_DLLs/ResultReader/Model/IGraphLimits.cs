/*
 * Range contract for a graph axis: start, end, step and whether set.
 */
namespace ResultReader
{
	public interface IGraphLimits {
	    double Start { get; }
	    double End { get; }
	    double Interval { get; }
	
	    void setGraphLimits(double s, double e, double i);
		bool AreLimitsInitialised { get; }
	}
	
}
