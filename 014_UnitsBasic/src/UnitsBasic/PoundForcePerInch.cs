namespace NormeMex.Utility.UnitsBasic
{
    // default conversions to SI from (Oilfield Unit system): https://en.wikipedia.org/wiki/Oilfield_Units
    // The natural unit of mass is kilogram, whilst the natural unit for force is newton

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("lbf-in")]
    public class PoundForcePerInch : Unit
    {
        protected PoundForcePerInch()
        {
            FullName = "pounds-force per inch";
            ShortName = "lbf/in";
            // One pound-force is 4.4482216 N, and divided by 0.0254 m that gives about 175.1268
            // N/m.
            Factor = 175.12683524647636;
        }
    }
}
