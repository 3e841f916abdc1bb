/*
 * WPF validation rule that passes only a string double.TryParse can read; null or non-string
 * values fail.
 */
using System.Globalization;
using System.Windows.Controls;

namespace ScenarioManager.Infrastructure.ValidationRules
{
    public class DoubleValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double dummy;

            return new ValidationResult(double.TryParse(value as string, out dummy), "Not a valid double");
        }
    }
}
