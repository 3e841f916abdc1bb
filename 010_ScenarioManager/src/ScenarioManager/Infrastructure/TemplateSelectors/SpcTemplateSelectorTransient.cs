/*
 * Builds a WPF DataTemplate for a specification at run time from XAML text stored as a resource.
 * SelectTemplate picks the resource by the spec's profile time function and fills its format
 * placeholders. It then parses the text with XamlReader and types the template for IScenario.
 * Point profiles share one resource and differ only in the series element inserted. Other
 * functions get quantity names and unit short names.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.TemplateSelectors
{
    public class SpcTemplateSelectorTransient : ISpcPrfTemplateSelector
    {
        /// <summary>
        /// Maps each time function to the resource name of its XAML text. LinearX, CubicX and StepX
        /// share "spec_pointprofile". Functions absent from this map fall back to the Constant
        /// entry in SelectTemplate.
        /// </summary>
        private static readonly Dictionary<SpecProfileTimeFunction, string> timeFnRscLookup = new Dictionary<SpecProfileTimeFunction, string>()
                                                                                           {
                                                                                               {
                                                                                                   SpecProfileTimeFunction.Constant, 
                                                                                                   "spec_constant"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction
                                                                                                   . 
                                                                                                   AsymmetricPulse,
                                                                                                   "spec_asymmetricpulse"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction .DampedSineWave, "spec_dampedsinewave"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction . SineWave, "spec_sinewave"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction.PowerRamp, "spec_powerramp"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction .Exponential, "spec_exponential"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction . LinearX,
                                                                                                   "spec_pointprofile"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction . CubicX,
                                                                                                   "spec_pointprofile"
                                                                                               }, 
                                                                                               {
                                                                                                   SpecProfileTimeFunction . StepX, "spec_pointprofile"
                                                                                               }
                                                                                           };
        /// <summary>
        /// Gives each point-profile function the XAML element name of its chart series. The element
        /// goes into placeholder {1}. The "charting:" and "utils:" prefixes must be declared in the
        /// resource text, or XAML parsing fails.
        /// </summary>
        private static readonly Dictionary<SpecProfileTimeFunction, string> pointProfiles2LineSeries = 
            new Dictionary<SpecProfileTimeFunction, string>()
            {
                {
                    SpecProfileTimeFunction . LinearX, "charting:LineSeries"
                }, 
                {
                    SpecProfileTimeFunction . CubicX, "utils:CubicLineSeries"
                }, 
                {
                    SpecProfileTimeFunction . StepX,
                    "utils:StepLineSeries"
                }
            };

        /// <summary>
        /// ind fills placeholder {0}. specDef must not be null.
        /// </summary>
        public DataTemplate SelectTemplate ( ISpecDef specDef, int ind )
        {
            // The resource text is a composite format string. Literal braces in the XAML, such as
            // {Binding ...}, must be doubled as {{ and }}, or String.Format throws
            // FormatException.
            string  templateDefWithIndex =
                Utils.Utils.LoadFileContentsResource(timeFnRscLookup.ContainsKey(specDef.ProfileTimeFunction)? 
                                                     timeFnRscLookup[specDef.ProfileTimeFunction] :
                                                     timeFnRscLookup[SpecProfileTimeFunction.Constant], null);
            string  templateDef;
            // For example, CubicX with ind 2 fills {0} with 2 and {1} with
            // "utils:CubicLineSeries".
            if (pointProfiles2LineSeries.ContainsKey(specDef.ProfileTimeFunction)) {
                templateDef = String.Format (templateDefWithIndex, ind,
                                             pointProfiles2LineSeries[specDef.ProfileTimeFunction]);
            } else {
                // Pressure is graphed as PressureDrop; every other quantity is graphed as itself.
                SpecificationQuantity graphedQuantity = specDef.SpecificationQuantity ==
                                                         SpecificationQuantity.Pressure?
                                                         SpecificationQuantity.PressureDrop :
                                                         specDef.SpecificationQuantity;
                // The placeholders are {0} the index, {1} the quantity name, {2} its unit short
                // name, {3} the Time unit short name, {4} "Time", {5} the graphed quantity name
                // and {6} the equivalent absolute unit short name. For a Pressure spec, {1} is
                // "Pressure" and {5} is "PressureDrop". Unused arguments are ignored, but a
                // placeholder above {6} throws.
                templateDef   = String
                    .Format (templateDefWithIndex, ind,
                             specDef.SpecificationQuantity.ToString (),
                             UnitConversionFactory.GetSpcQtyUnitShortName (specDef.SpecificationQuantity),
                             UnitConversionFactory.GetSpcQtyUnitShortName (SpecificationQuantity.Time),
                             SpecificationQuantity.Time.ToString (),
                             graphedQuantity.ToString (),
                             UnitConversionFactory.GetEquivAbsUnitShortName (specDef.SpecificationQuantity));
            }
            // Invalid XAML makes Parse throw. A root element that is not a DataTemplate makes the
            // cast throw.
            var template = (DataTemplate) XamlReader.Parse (templateDef);
            // DataType is set in code, so every returned template targets IScenario whatever the
            // resource declares.
            template.DataType = typeof(IScenario);
            return template;
        }
    }
}
