/*
 * Subscript bracket token from _{...}; its run is aligned to the text bottom.
 */
using System.Windows;

namespace NewGraphViewer.UI
{
    internal class LowerBracket : BracketToken
    {
        public LowerBracket(string arguement) : base(arguement)
        {
        }

        protected override BaselineAlignment Alignment => BaselineAlignment.TextBottom;
    }
}
