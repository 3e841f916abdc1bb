using System;

namespace NormeMex.Utility.UnitsBasic
{
    //https://en.wikipedia.org/wiki/SI_base_unit
    //https://en.wikipedia.org/wiki/International_System_of_Units#Derived_units

    [UnitSchemeAttribute(UnitScheme.SI)]
    [XmlName("m3")]
    public class CubicMetre : Unit
    {
        protected CubicMetre()
        {
            FullName = "cubic metres";
            ShortName = "m³";
            Factor = 1;
        }
    }

    [UnitSchemeAttribute(UnitScheme.Metric)]
    [XmlName("litres")]
    public class Litre : Unit
    {
        protected Litre()
        {
            FullName = "litre";
            ShortName = "l";
            Factor = Milli; // 10^-3
        }
    }

    [UnitSchemeAttribute(UnitScheme.British, UnitScheme.US)]
    [XmlName("ft3")]
    public class CubicFoot : Unit
    {
        protected CubicFoot()
        {
            FullName = "cubic feet";
            ShortName = "ft³";
            Factor = Math.Pow(FootFactor, 3);//3.048 x 10^-1 ^ 3
        }
    }

    // The United Kingdom Gallon  (UK gal)
    // The United Kingdom Gallon  (UK gal) is defined in the imperial system to equal the volume of 10 pounds of pure annealed water (62.321 lbm/ft3). 
    // https://en.wikipedia.org/wiki/Gallon#cite_note-77
    public class UKGallon : Unit
    {
        /// <summary>
        /// One UK gallon is 0.00454609 m³.
        /// </summary>
        protected UKGallon()
        {
            // https://en.wikipedia.org/wiki/Imperial_units#Imperial_gallon
            // 4.54609 litres
            FullName = "UK gallon";
            ShortName = "UK gal";
            Factor = UKGallonFactor; // 4.546 x 10-3
        }
    }

    // The US Gallon (US gal) 
    public class USGallon : Unit
    {
        /// <summary>
        /// A US gallon is 231 cubic inches, which is 3.785411784 litres or 0.003785411784 m³.
        /// </summary>
        protected USGallon()
        {
            // https://en.wikipedia.org/wiki/Gallon
            // https://en.wikipedia.org/wiki/Gallon#cite_note-Cook-88
            FullName = "US gallon";
            ShortName = "US gal";
            Factor = USGallonFactor;//m3;
        }
    }
}
