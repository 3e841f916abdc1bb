/*
 * Defines the temperature units as Unit subclasses. Each sets its names, a Factor and, for Celsius
 * and Fahrenheit only, an Offset in a protected constructor that UnitFactory.GetUnit invokes by
 * reflection and caches as one shared instance per type. Every absolute scale has a matching
 * difference class with the same Factor and no Offset, so a temperature interval and an absolute
 * reading are separate units.
 */
namespace NormeMex.Utility.UnitsBasic
{
    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("kelvin")]
    public class Kelvin : Unit
    {
        /// <summary>
        /// Each constructor here must stay the only non-public instance constructor of its class,
        /// because UnitFactory picks it with Single() and a second one would make creation fail.
        /// </summary>
        protected Kelvin()
        {
            FullName = "kelvin";
            ShortName = "K";
            Factor = 1;
        }
    }

    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("deg-c")]
    public class Celsius : Unit
    {
        protected Celsius()
        {
            FullName = "degrees Celsius";
            ShortName = "°C";
            Factor = 1;
            Offset = 273.15;
        }
    }

    [XmlName("rankine")]
    public class Rankine : Unit
    {
        protected Rankine()
        {
            FullName = "degrees Rankine";
            ShortName = "°R";
            Factor = RankineFactor;
        }
    }

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("deg-f")]
    public class Fahrenheit : Unit
    {
        protected Fahrenheit()
        {
            FullName = "degrees Fahrenheit";
            ShortName = "°F";
            Factor = RankineFactor;
            Offset = 255.37222222222223;
        }
    }

    /// <summary>
    /// Shares the ShortName "K" with Kelvin and carries no XmlName, so XmlNameAttribute.GetXmlName
    /// returns an empty string for it.
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.SI)]
    public class KelvinDifference : Unit
    {
        protected KelvinDifference()
        {
            FullName = "kelvin (difference)";
            ShortName = "K";
            Factor = 1;
        }
    }

    [UnitSchemeAttribute(UnitScheme.Metric)]
    public class CelsiusDifference : Unit
    {
        protected CelsiusDifference()
        {
            FullName = "degrees Celsius (difference)";
            ShortName = "°C";
            Factor = 1;
        }
    }

    public class RankineDifference : Unit
    {
        protected RankineDifference()
        {
            FullName = "degrees Rankine (difference)";
            ShortName = "°R";
            Factor = RankineFactor;
        }
    }

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    public class FahrenheitDifference : Unit
    {
        protected FahrenheitDifference()
        {
            FullName = "degrees Fahrenheit (difference)";
            ShortName = "°F";
            Factor = RankineFactor;
        }
    }
}
