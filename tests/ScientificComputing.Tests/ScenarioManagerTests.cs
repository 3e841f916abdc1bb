/*
 * Tests the scenario manager's non-UI pieces: the unit-conversion factory, XElement attribute
 * readers and writers, the transient-spec parser, embedded XAML spec templates, an
 * event-aggregator view model, transient-set unit loading and XML persistence. Small private
 * subclasses reach members that are only open to derived types. UnitConversionFactory keeps its
 * unit scheme from one call to the next, so the conversion test clears it before setting units.
 * The culture test restores the thread culture in finally.
 */
using System.Linq;
using System.Xml.Linq;
using Prism.Events;
using ScenarioManager.Infrastructure.Events;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;
using ScenarioManager.ViewModels;
using Xunit;

namespace ScientificComputing.Tests
{
    // Most of 010 needs WPF to load; these cover what runs under Mono.
    public class ScenarioManagerTests
    {
        [Fact]
        public void UnitConversion_ModelUnitsToSIAndBack_PressureDropInAbsoluteUnit()
        {
            // Clearing first means units set by an earlier test can't change what this test reads.
            UnitConversionFactory.ClearUnitScheme();
            UnitConversionFactory.SetConversionUnit(SpecificationQuantity.Pressure, "bar-g");
            UnitConversionFactory.SetConversionUnit(SpecificationQuantity.Temperature, "deg-c");
            // This call targets Pressure a second time, and every assertion below on 2 bar only
            // holds if bar-g is kept.
            UnitConversionFactory.SetConversionUnit(SpecificationQuantity.Pressure, "psi-g"); // first unit set stays

            // Gauge to SI adds the atmosphere: 2 bar-g is 2 × 1e5 Pa plus 101325 Pa, which is
            // 301325 Pa, checked to 6 decimals.
            double pa = UnitConversionFactory.ConvertToSI(SpecificationQuantity.Pressure, 2);
            Assert.Equal(2e5 + 101325, pa, 6);
            // The reverse conversion has to undo both the bar factor and the 101325 Pa offset to
            // give back 2.
            Assert.Equal(2, UnitConversionFactory.ConvertFromSI(SpecificationQuantity.Pressure, pa), 9);
            // PressureDrop was given no unit of its own, yet it converts 2 to 2e5 Pa: the bar
            // factor without the atmospheric offset.
            Assert.Equal(2e5, UnitConversionFactory.ConvertToSI(SpecificationQuantity.PressureDrop, 2), 6);
            // 20 deg-c plus 273.15 gives 293.15 K.
            Assert.Equal(293.15, UnitConversionFactory.ConvertToSI(SpecificationQuantity.Temperature, 20), 9);
            Assert.Equal("bar A", UnitConversionFactory.GetEquivAbsUnitShortName(SpecificationQuantity.Pressure));
            Assert.Equal(7, UnitConversionFactory.ConvertToSI(SpecificationQuantity.Time, 7)); // no unit: unchanged
            // A quantity with no unit set has an empty short name, not null.
            Assert.Equal("", UnitConversionFactory.GetSpcQtyUnitShortName(SpecificationQuantity.Time));
        }

        [Fact]
        public void XmlAttributeHelpers_ReadUnsetDefaultsAndLiberalBools_WriteThroughXPath()
        {
            // One element holds every read case: a number, the Unset marker, a non-number, and
            // three spellings of a boolean.
            var e = XElement.Parse("<n a='1.5' u='Unset' bad='x' b1='Yes' b2='on' b3='no'><Spec/></n>");
            Assert.Equal(1.5, e.DblFromXEleAttr("a"));
            // The Unset marker and an unparsable value both read as Globals.UnsetValue, not as
            // zero or an exception.
            Assert.Equal(Globals.UnsetValue, e.DblFromXEleAttr("u"));
            Assert.Equal(Globals.UnsetValue, e.DblFromXEleAttr("bad"));
            // The second argument is used only when the attribute is absent, so "missing" gives 4.
            Assert.Equal(4, e.DblFromXEleAttr("missing", 4));
            // Liberal booleans read Yes and on as true; no and an absent attribute read as false.
            Assert.True(e.BoolLiberalFromXEleAttr("b1") && e.BoolLiberalFromXEleAttr("b2"));
            Assert.False(e.BoolLiberalFromXEleAttr("b3") || e.BoolLiberalFromXEleAttr("missing"));
            Assert.Equal("dflt", e.StringFromXEleAttr("missing", "dflt"));
            // Enum reading parses the member name, and the Unset marker gives the caller's
            // fallback, NodeType.Unknown here.
            Assert.Equal(NodeType.BothSpec, Utils.EnumValFromXEleAttr(XElement.Parse("<n t='BothSpec'/>"), "t", NodeType.Unknown));
            Assert.Equal(NodeType.Unknown, Utils.EnumValFromXEleAttr(XElement.Parse("<n t='Unset'/>"), "t", NodeType.Unknown));

            // The arguments are a child element name followed by name/value pairs, and both pairs
            // are written onto Spec.
            e.SetEleAttributeSafe("Spec", "file", "s.slf", "results-file", "s.xml");
            // A child that doesn't exist has to be passed over without throwing, or this test
            // would fail.
            e.SetEleAttributeSafe("Absent", "file", "x");
            Assert.Equal("s.slf", (string)e.Element("Spec").Attribute("file"));
            Assert.Equal("s.xml", (string)e.Element("Spec").Attribute("results-file"));
            // UnsetValue is written as the same Unset marker the readers accept, so it comes back
            // as UnsetValue when read again.
            Assert.Equal("Unset", Utils.DoubleAsString(Globals.UnsetValue));
            // The path separator / becomes an underscore.
            Assert.Equal("a_b", "a/b".GetSafeFilePath());
        }

        [Fact]
        public void TransientSpecReader_TakesEachTimeFunctionsAttributes()
        {
            // An Asymmetric child selects AsymmetricPulse. start-value and stop-value go to Value1
            // and Value2, value goes to Exponent, and the two times go to StartTime and StopTime.
            var pulse = new SpecDef();
            DataMgrTransSpec.GetTransProfileFromSpecEle(pulse, XElement.Parse(
                "<Specification><Asymmetric start-value='1' stop-value='2' value='5' start-time='3' stop-time='4'/></Specification>"));
            Assert.Equal(SpecProfileTimeFunction.AsymmetricPulse, pulse.ProfileTimeFunction);
            Assert.Equal(new[] { 1d, 2, 5, 3, 4 }, new[] { pulse.Profile.Value1, pulse.Profile.Value2, pulse.Profile.Exponent, pulse.Profile.StartTime, pulse.Profile.StopTime });

            var steps = new SpecDef();
            // A Profile child of type step selects StepX. repeat='1' reads as true, and each Point
            // becomes an entry of Points, so index 1 has y 8.
            DataMgrTransSpec.GetTransProfileFromSpecEle(steps, XElement.Parse(
                "<Specification><Profile repeat='1' type='step'><Point x='0' y='7'/><Point x='10' y='8'/></Profile></Specification>"));
            Assert.Equal(SpecProfileTimeFunction.StepX, steps.ProfileTimeFunction);
            Assert.True(steps.Profile.Repeat);
            Assert.Equal(8, steps.Profile.Points[1].Y);
        }

        [Fact]
        public void SpecTemplates_FormatWithTheirCallersArgumentsIntoDataTemplates()
        {
            // Every single-value template is formatted with these same seven arguments, and the 3
            // at index 0 must appear as SpecProfiles[3].Value1 in each result.
            var args7 = new object[] { 3, "Pressure", "bar G", "sec", "Time", "PressureDrop", "bar A" };
            foreach (var key in new[] { "spec_steadystate", "spec_constant", "spec_powerramp", "spec_sinewave",
                                        "spec_dampedsinewave", "spec_exponential", "spec_asymmetricpulse" })
            {
                // string.Format throws if a template uses a placeholder beyond the seven given, so
                // formatting checks the argument count; parsing then checks that the result is
                // well-formed XML rooted at DataTemplate.
                var xaml = string.Format(Utils.LoadFileContentsResource(key), args7);
                Assert.Contains("SpecProfiles[3].Value1", xaml);
                Assert.Equal("DataTemplate", XElement.Parse(xaml).Name.LocalName);
            }
            // The point-profile template takes just two arguments, the profile index and the
            // series element name, and the name must yield exactly one StepLineSeries element.
            var pp = XElement.Parse(string.Format(Utils.LoadFileContentsResource("spec_pointprofile"), 1, "utils:StepLineSeries"));
            Assert.Single(pp.Descendants().Where(d => d.Name.LocalName == "StepLineSeries"));
        }

        [Fact]
        public void ExecutingCountChange_ReachesTheCountDisplay()
        {
            // The view model is handed the aggregator and reacts to the event published on it;
            // only NewCount shows in the text.
            var ea = new EventAggregator();
            var vm = new ExecutingCountDisplayViewModel(ea);
            string changed = null;
            vm.PropertyChanged += (s, e) => changed = e.PropertyName;
            ea.GetEvent<ExecutingCountChange>().Publish(new ExecutingCountChangeArgs { OldCount = 1, NewCount = 3 });
            Assert.Equal("There are 3 scenarios still executing.", vm.CountText);
            Assert.Equal(nameof(vm.CountText), changed);
        }

        [Fact]
        public void XmlBoolReader_MissingAttributeGivesTheCallersDefault()
        {
            // The default argument applies only to a missing attribute; an explicit no still reads
            // false when the default is true.
            var e = XElement.Parse("<n b='no'/>");
            Assert.True(e.BoolLiberalFromXEleAttr("missing", true));
            Assert.False(e.BoolLiberalFromXEleAttr("b", true));
        }

        /// <summary>
        /// Reaches networkElement and setupUnitsFromModel through inheritance, so units can be
        /// loaded from a bare XML string.
        /// </summary>
        private class UnitsOnlyTransientSet : ScenarioSetTransient
        {
            /// <summary>
            /// The element has to be set before setupUnitsFromModel runs, because the units are
            /// read from it.
            /// </summary>
            public void LoadUnits(string network) { networkElement = XElement.Parse(network); setupUnitsFromModel(); }
        }

        [Fact]
        public void TransientSetUnits_ModelWithoutUnitsLoads_FlowRateTakesTheFlowTypesUnit()
        {
            var set = new UnitsOnlyTransientSet();
            // A network without Attributes or Units must load without error and leave the unit map
            // empty.
            set.LoadUnits("<Network-transient/>");
            Assert.Empty(set.UnitXmlForSpcQty);
            // With flowtype mass, FlowRate takes the unit attribute of Mass-flow-unit, kg/s.
            set.LoadUnits("<Network-transient><Attributes><Units flowtype='mass'><Mass-flow-unit unit='kg/s'/></Units></Attributes></Network-transient>");
            Assert.Equal("kg/s", set.UnitXmlForSpcQty[SpecificationQuantity.FlowRate]);
        }

        [Fact]
        public void DblFromXEleAttr_ReadsInvariantNumbersUnderACommaDecimalCulture()
        {
            // In de-DE the decimal separator is a comma, so a parse that followed the culture
            // would not give 1.5; the assertion shows the reader parses invariantly.
            var old = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5, XElement.Parse("<n a='1.5'/>").DblFromXEleAttr("a"));
            }
            finally
            {
                // Restoring the culture in finally keeps de-DE from carrying over into later tests
                // on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = old;
            }
        }

        /// <summary>
        /// Exposes save. The test shows that save runs with both base constructor arguments null.
        /// </summary>
        private class SavingPersistence : ScenarioManager.Persistence.XmlPersistenceControl
        {
            public SavingPersistence() : base(null, null) { }
            public void SaveSet(IScenarioSet s) => save(s);
        }

        [Fact]
        public void SaveOfASetWithNoSpecDefs_WritesTheFile()
        {
            // A random name under the temp path gives a folder that doesn't exist yet, and save
            // has to write the file into it.
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            try
            {
                var set = new ScenarioSetSteadyState { ScnSetFolder = dir, ScnSetFileFullPath = System.IO.Path.Combine(dir, "s.sns") };
                new SavingPersistence().SaveSet(set);
                // A set with no spec definitions still writes a type-list element whose
                // spcdef-type-name is Unknown.
                Assert.Equal("Unknown", (string)XDocument.Load(set.ScnSetFileFullPath).Root.Element("type-list").Attribute("spcdef-type-name"));
            }
            finally
            {
                // The recursive delete removes the folder and file even when an assertion failed.
                if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
