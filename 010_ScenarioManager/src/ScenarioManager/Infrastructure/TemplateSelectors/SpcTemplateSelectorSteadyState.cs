/*
 * Builds the steady-state specification template by filling a XAML text resource with the row
 * index and with the names and units of pressure, flow rate and temperature, then parsing the
 * result.
 */
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using System.Windows.Markup;

namespace ScenarioManager.Infrastructure.TemplateSelectors
{
	public class SpcTemplateSelectorSteadyState : ISpcPrfTemplateSelector
	{
		public System.Windows.DataTemplate SelectTemplate(ISpecDef specDef, int ind)
		{
			var format = Utils.Utils.LoadFileContentsResource( "spec_steadystate");
			// string.Format fills placeholders {0} to {6}, so any literal brace in the resource
			// must be doubled; a quantity missing from the active unit scheme gets an empty unit
			// name.
			var templateDef = string.Format(format, ind, SpecificationQuantity.Pressure.ToString(), UnitConversionFactory.GetSpcQtyUnitShortName(SpecificationQuantity.Pressure), SpecificationQuantity.FlowRate.ToString(), UnitConversionFactory.GetSpcQtyUnitShortName(SpecificationQuantity.FlowRate), SpecificationQuantity.Temperature.ToString(), UnitConversionFactory.GetSpcQtyUnitShortName(SpecificationQuantity.Temperature));
			var template = (System.Windows.DataTemplate)XamlReader.Parse(templateDef);
			template.DataType = typeof(IScenario);
			return template;
		}
	}
}
