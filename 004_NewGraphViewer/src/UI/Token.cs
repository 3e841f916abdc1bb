/*
 * Base type for parsed text pieces, each turning itself into a Run at a given font size.
 */
using System.Windows;
using System.Windows.Documents;

namespace NewGraphViewer.UI
{
    public abstract class Token
    {
        public abstract Run ConvertToRun(double fontSize);
    }
}
