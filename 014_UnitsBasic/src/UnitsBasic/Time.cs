/*
 * Defines time units measured against the second, whose Factor is 1; the other units take their
 * Factor from shared constants such as Milli, MinuteFactor, HourFactor and DayFactor.
 */
using System.Linq;

namespace NormeMex.Utility.UnitsBasic
{
    // default conversions to SI from (Oilfield Unit system): https://en.wikipedia.org/wiki/Oilfield_Units

    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric, UnitScheme.British, UnitScheme.US)]
    [XmlName("sec")]
    public class Second : Unit
    {
        /// <summary>
        /// Second is the only unit in this file tagged with any scheme, and it carries all four
        /// named schemes.
        /// </summary>
        protected Second()
        {
            FullName = "seconds";
            ShortName = "s";
            Factor = 1;
        }
    }

    [XmlName("ms")]
    public class MilliSecond : Unit
    {
        protected MilliSecond()
        {
            FullName = "milliseconds";
            ShortName = "ms";
            Factor = Milli;
        }
    }

    [XmlName("min")]
    public class Minute : Unit
    {
        protected Minute()
        {
            FullName = "minute";
            ShortName = "min";
            Factor = MinuteFactor;
        }
    }

    [XmlName("hour")]
    public class Hour : Unit
    {
        protected Hour()
        {
            FullName = "hours";
            ShortName = "hr";
            Factor = HourFactor;
        }
    }

    /// <summary>
    /// Carries neither XmlName nor UnitSchemeAttribute, so XmlNameAttribute.GetXmlName returns an
    /// empty string for Day.
    /// </summary>
    public class Day : Unit
    {
        protected Day()
        {
            FullName = "days";
            ShortName = "day";
            Factor = DayFactor;
        }
    }
}
