/*
 * Defines velocity units: metres per second with Factor 1, and feet per second, whose Factor is
 * the shared FootFactor also used to build CubicFoot.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]
    [XmlName("m-s")]
    public class MetrePerSecond : Unit
    {
        protected MetrePerSecond()
        {
            FullName = "metres per second";
            ShortName = "m/s";
            Factor = 1;
        }
    }

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("ft-s")]
    public class FootPerSecond : Unit
    {
        protected FootPerSecond()
        {
            FullName = "feet per second";
            ShortName = "ft/s";
            Factor = FootFactor;
        }
    }
}
