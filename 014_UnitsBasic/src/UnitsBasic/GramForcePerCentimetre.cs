namespace NormeMex.Utility.UnitsBasic
{
    // The natural unit of mass is kilogram, whilst the natural unit for force is newton
    [XmlName("gf-cm")]
    public class GramForcePerCentimetre : Unit
    {
        protected GramForcePerCentimetre()
        {
            FullName = "grams-force per centimetre";
            ShortName = "gf/cm";
            // One gram-force is 0.00980665 N, and spread over 0.01 m that gives 0.980665 N/m.
            Factor = 0.980665;
        }
    }
}
