/*
 * Tests unit conversion through a FundamentalType subclass and UnitFactory, which returns the same
 * Unit instance each time for a unit type.
 */
using NormeMex.Utility.UnitsBasic;
using Xunit;

namespace ScientificComputing.Tests
{
    public class UnitsBasicTests
    {
        /// <summary>
        /// Minimal quantity restricted to AboveAbsolute, so a value below absolute zero converts to
        /// Unset.
        /// </summary>
        private class Pressure : FundamentalType
        {
            protected override DoubleRestriction restriction() => AboveAbsolute;
        }

        [Fact]
        public void GaugeAndAbsolutePressures_ConvertToSI()
        {
            Unit barG = UnitFactory.GetUnit(typeof(BarGauge));
            Assert.Same(barG, UnitFactory.GetUnit(typeof(BarGauge)));
            var pressure = new Pressure { Unit = barG };
            // 1 bar gauge is 1e5 Pa plus 101325 Pa atmospheric, 201325 Pa, and ConvertToUI
            // reverses it.
            Assert.Equal(201325.0, pressure.ConvertToSI(1.0), 6);
            Assert.Equal(1.0, pressure.ConvertToUI(201325.0), 9);
            Assert.Equal(100000.0, pressure.ConvertToSI(1.0, UnitFactory.GetUnit(typeof(BarAbs))), 6);
            // -2 bar gauge would be 101325 − 200000 Pa, below absolute zero, so it gives Unset.
            Assert.Equal(FundamentalType.Unset, pressure.ConvertToSI(-2.0));
            Assert.Equal("bar-abs", XmlNameAttribute.GetXmlName(typeof(BarAbs)));
        }

        [Fact]
        public void RelativePercentage_ConvertsToFraction()
        {
            Unit relative = UnitFactory.GetUnit(typeof(Relative));
            // The factor and offset turn a percentage into a fraction, so 95 gives 0.95.
            Assert.Equal(0.95, 95.0 * relative.Factor + relative.Offset, 9);
        }
    }
}
