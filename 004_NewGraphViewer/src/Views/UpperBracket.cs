/*
 * Superscript bracket token from ^{...}; its run is aligned to the text top.
 */
using System.Windows;

namespace NewGraphViewer.UI
{
    internal class UpperBracket : BracketToken
    {
        public UpperBracket(string arguement) : base(arguement)
        {
        }

        protected override BaselineAlignment Alignment => BaselineAlignment.TextTop;
    }
}
