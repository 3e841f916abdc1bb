/*
 * Shared base for brace-group tokens: stores the text inside the braces and renders it smaller,
 * with each subclass choosing the vertical alignment.
 */
using System.Windows;
using System.Windows.Documents;

namespace NewGraphViewer.UI
{
    internal abstract class BracketToken : Token
    {
        private readonly string arguement;

        /// <summary>
        /// Bracket runs use 0.8 of the base size, so 20pt text gives 16pt groups.
        /// </summary>
        private static double fontSizeCoefficient = 0.8;        

        protected BracketToken(string arguement)
        {
            this.arguement = arguement;
        }

        public string Arguement => arguement;

        public override Run ConvertToRun(double fontSize)
        {
            return new Run(arguement)
            {
                BaselineAlignment = Alignment,
                FontSize = fontSize * fontSizeCoefficient
            };
        }

        protected abstract BaselineAlignment Alignment { get; }
    }
}
