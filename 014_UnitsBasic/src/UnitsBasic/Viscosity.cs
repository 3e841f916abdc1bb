using System.Linq;

namespace NormeMex.Utility.UnitsBasic
{
    // default conversions to SI from (Oilfield Unit system): https://en.wikipedia.org/wiki/Oilfield_Units
    
    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]
    [XmlName("pa-s")]
    public class PascalSecond : Unit
    {
        protected PascalSecond()
        {
            FullName = "pascal seconds";
            ShortName = "Pa s";
            Factor = 1;
        }
    }

    [XmlName("cp")] // centipoise
    public class Centipoise : Unit
    {
        protected Centipoise()
        {
            FullName = "centipoise";
            ShortName = "cP";
            // One centipoise is one millipascal second, which is 0.001 Pa·s.
            Factor = Milli;
        }
    }

    // The natural unit of mass is kilogram, whilst the natural unit for force is newton

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("lb-foot-hr")]
    public class PoundPerFootHour : Unit
    {
        protected PoundPerFootHour()
        {
            FullName = "pounds per foot-hour";
            ShortName = "lb/(ft·hr)";
            // This is the lb/(ft·s) factor divided by 3600: 1.48816394 / 3600 ≈ 0.000413379.
            Factor = 0.0004133788732137651;
        }
    }

    [XmlName("lb-ft-s")]
    public class PoundPerFootSecond : Unit
    {
        protected PoundPerFootSecond()
        {
            FullName = "pounds per foot-second";
            ShortName = "lb/(ft·s)";
            // 0.45359237 kg divided by 0.3048 m gives about 1.48816 kg/(m·s), which is the same as
            // Pa·s.
            Factor = 1.4881639435695542;// Pa*s;
        }
    }
}
