namespace NormeMex.Utility.UnitsBasic
{
    // default conversions to SI from (Oilfield Unit system): https://en.wikipedia.org/wiki/Oilfield_Units
    // The natural unit of mass is kilogram, whilst the natural unit for force is newton

    [UnitSchemeAttribute(UnitScheme.SI, UnitScheme.Metric)]
    [XmlName("nm")]
    public class NewtonMetre : Unit
    {
        protected NewtonMetre()
        {
            FullName = "newton metres";
            ShortName = "N·m";
            Factor = 1;
        }
    }

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("lb-f-ft")]
    public class PoundForceFoot : Unit
    {
        protected PoundForceFoot()
        {
            FullName = "pound force feet";
            ShortName = "lbf·ft";
            // 4.448222 N times 0.3048 m gives about 1.355818 N·m per lbf·ft.
            Factor = 1.355818;
        }
    }
}
