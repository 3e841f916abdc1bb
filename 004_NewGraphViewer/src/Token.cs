/*
 * Plain-text token for text outside brace groups; its run sits on the normal baseline at the full
 * font size, while bracket tokens shrink and shift.
 */
using System.Windows;
using System.Windows.Documents;

namespace NewGraphViewer.UI
{
    internal class StringToken : Token
    {
        private readonly string value;

        public StringToken(string value)
        {
            this.value = value;
        }

        public string Value => value;

        public override Run ConvertToRun(double fontSize)
        {
            return new Run(value)
            {
                BaselineAlignment = BaselineAlignment.Baseline,
                FontSize = fontSize
            };
        }
    }
}
