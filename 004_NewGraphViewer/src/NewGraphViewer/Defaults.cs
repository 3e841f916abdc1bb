/*
 * A plain property bag with no logic, holding default display settings for the axes, legend,
 * annotations, curves and grids. It covers font sizes, weights, styles and families for axes, axis
 * labels and annotations, as well as curve and grid line thicknesses. It also holds flags for the
 * legend, zoom bars, shared Y axes, grid colour matching and grid visibility. Font weights, styles
 * and families are kept as strings.
 */
using GraphViewer.Graph;
using System.Windows;

namespace GraphViewer.Graph
{
    public class Defaults
    {
        public double XAxisFontSize { get; set; }

        public double XAxisLabelFontSize { get; set; }

        public string XAxisFontWeight { get; set; }

        public string XAxisFontStyle { get; set; }

        public string XAxisFontFamily { get; set; }

        public double YAxisFontSize { get; set; }

        public double YAxisLabelFontSize { get; set; }

        public string YAxisFontWeight { get; set; }

        public string YAxisFontStyle { get; set; }

        public string YAxisFontFamily { get; set; }

        public double CurveLineThickness { get; set; }

        public double LegendFontSize { get; set; }

        public double AnnotationFontSize { get; set; }

        public string AnnotationFontWeight { get; set; }

        public string AnnotationFontStyle { get; set; }

        public string AnnotationFontFamily { get; set; }

        public bool ShowLegend { get; set; }

        public bool ShowZoomBars { get; set; }

        public bool ShareYAxes { get; set; }

        public bool ColourMatchYGrid { get; set; }

        public bool ShowXGrid { get; set; }

        public bool ShowYGrid { get; set; }

        public double YGridLineThickness { get; set; }

        public double XGridLineThickness { get; set; }
    }
}
