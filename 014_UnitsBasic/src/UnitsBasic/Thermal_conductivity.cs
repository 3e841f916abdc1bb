/*
 * Defines thermal conductivity units, each a Unit whose protected constructor sets display names
 * and the Factor relating it to watts per metre kelvin, which has Factor 1. UnitFactory creates
 * and caches one instance per type.
 */
using System.Linq;

namespace NormeMex.Utility.UnitsBasic
{
    // default conversions to SI from (Oilfield Unit system): https://en.wikipedia.org/wiki/Oilfield_Units

    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("watt-m-k")]
    public class WattPerMetreKelvin : Unit
    {
        protected WattPerMetreKelvin()
        {
            FullName = "watts per metre kelvin";
            ShortName = "W/(m·K)";
            Factor = 1;
        }
    }

    /// <summary>
    /// Unlike the other three classes here it carries no UnitSchemeAttribute, and its Factor reuses
    /// the shared Kilo constant instead of a literal.
    /// </summary>
    [XmlName("kw-m-k")]
    public class KilowattPerMetreKelvin : Unit
    {
        protected KilowattPerMetreKelvin()
        {
            FullName = "kilowatts per metre kelvin";
            ShortName = "kW/(m·K)";
            Factor = Kilo;
        }
    }

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("btu-ft-sf")]
    public class BritishThermalUnitPerFootSecondRankine : Unit
    {
        protected BritishThermalUnitPerFootSecondRankine()
        {
            FullName = "British thermal units per foot second degree Rankine";
            ShortName = "Btu/(ft·s·°R)";
            Factor = 6230.644783464568;
        }
    }

    /// <summary>
    /// The only unit in this file tagged with the Metric scheme.
    /// </summary>
    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("cal-cm-sc")]
    public class CaloriePerCentimetreSecondKelvin : Unit
    {
        protected CaloriePerCentimetreSecondKelvin()
        {
            FullName = "calories per centimetre second kelvin";
            ShortName = "cal/(cm·s·K)";
            Factor = 420;
        }
    }
}
