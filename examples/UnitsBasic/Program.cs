using System;
using NormeMex.Utility.UnitsBasic;

// Prints a few units' SI factors and converts 1 of each to SI (Factor * v + Offset).
class Program
{
    static void Main()
    {
        foreach (var type in new[] { typeof(BarGauge), typeof(BarAbs), typeof(PoundPerSquareInchGauge), typeof(Foot), typeof(KilogramPerHour) })
        {
            Unit unit = UnitFactory.GetUnit(type);
            Console.WriteLine($"{unit.ShortName,-8} ({XmlNameAttribute.GetXmlName(type)}): 1 = {unit.Factor * 1 + unit.Offset} SI");
        }
    }
}
