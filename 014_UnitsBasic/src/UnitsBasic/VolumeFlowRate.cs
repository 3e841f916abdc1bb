using System;
using System.Linq;

namespace NormeMex.Utility.UnitsBasic
{
    // default conversions to SI from (Oilfield Unit system): https://en.wikipedia.org/wiki/Oilfield_Units
    // Oil industry convention is to use bbl/d ("Barrels per day") rather than US gal/min
    // Barrels per Day conflicts with the convention of using "d" as the day unit, so "day" is used as the XmlName
    // Calculation of US Oil Barrels per day, is the requirement 

    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("m3-s")]
    public class CubicMetrePerSecond : Unit
    {
        protected CubicMetrePerSecond()
        {
            FullName = "cubic metres per second";
            ShortName = "m³/s";
            Factor = 1;
        }
    }

    [XmlName("m3-hour")]
    public class CubicMetrePerHour : Unit
    {
        protected CubicMetrePerHour()
        {
            FullName = "cubic metres per hour";
            ShortName = "m³/hr";
            // One m³ per 3600 s gives about 2.7778e-4 m³/s.
            Factor = 1 / HourFactor;
        }
    }

    [XmlName("ft3-s")]
    public class CubicFootPerSecond : Unit
    {
        protected CubicFootPerSecond()
        {
            FullName = "cubic feet per second";
            ShortName = "ft³/s";
            // The time unit is already seconds, so this is the same factor as CubicFoot: 0.3048³ ≈
            // 0.0283168 m³/s.
            Factor = Math.Pow(FootFactor, 3);
        }
    }

    [XmlName("ft3-min")]
    public class CubicFootPerMinute : Unit
    {
        protected CubicFootPerMinute()
        {
            FullName = "cubic feet per minute";
            ShortName = "ft³/min";
            // 0.0283168 m³ divided by 60 s gives about 4.7195e-4 m³/s.
            Factor = Math.Pow(FootFactor, 3) / MinuteFactor;
        }
    }

    [UnitSchemeAttribute(UnitScheme.British)]
    [XmlName("uk-gall-min")]
    public class UKGallonPerMinute : Unit
    {
        protected UKGallonPerMinute()
        {
            // https://en.wikipedia.org/wiki/Gallon
            FullName = "UK gallons per minute";
            ShortName = "UK gpm";
            // 0.00454609 m³ divided by 60 s gives about 7.5768e-5 m³/s.
            Factor = 7.576816666666668e-05;
        }
    }

    [UnitSchemeAttribute(UnitScheme.US)]
    [XmlName("us-gall-min")]
    public class USGallonPerMinute : Unit
    {
        protected USGallonPerMinute()
        {
            // https://en.wikipedia.org/wiki/Gallon
            FullName = "US gallons per minute";
            ShortName = "US gpm";
            // 0.003785411784 m³ divided by 60 s gives about 6.309e-5 m³/s.
            Factor = 6.30901964e-05;
        }
    }

    [XmlName("barrels-day")]
    public class BarrelPerDay : Unit
    {
        // https://en.wikipedia.org/wiki/Gallon
        protected BarrelPerDay()
        {
            FullName = "barrels per day";
            ShortName = "brls/day";
            // A US oil barrel is 42 US gallons, about 0.158987 m³. Divided by 86400 s, that gives
            // about 1.8401e-6 m³/s.
            Factor = 1.8401307283333336e-06;
        }
    }

    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("l-min")]
    public class LitrePerMinute : Unit
    {
        protected LitrePerMinute()
        {
            // Note that dm3 is litres.
            FullName = "litres per minute";
            ShortName = "l/min";
            // 0.001 m³ divided by 60 s gives about 1.6667e-5 m³/s.
            Factor = 1.6666666666666667e-05;
        }
    }

    [XmlName("l-s")]
    public class LitrePerSecond : Unit
    {
        protected LitrePerSecond()
        {
            // Note that dm3 is litres.
            FullName = "litres per second";
            ShortName = "l/s";
            // One litre per second is 0.001 m³/s.
            Factor = Milli;
        }
    }
}
