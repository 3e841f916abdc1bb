/*
 * Creates and caches chart axes for line series: one X axis per unit, and one Y axis per series
 * title and unit, or per unit alone when ShareYAxes is set. Each cache entry pairs a
 * LinearAxisMinorTicks control with the AxisViewModel set as its DataContext. The control's title,
 * range, grid, location, label and colour properties are bound to that view model. Asking again
 * for an existing key reuses the control and widens its range. New Y axes are balanced between
 * left and right, and X axes alternate bottom and top. The lookup, zoom and colour methods index
 * the caches directly, so GetXAxis or GetYAxis must have created the entry first.
 */
using GraphViewer.Axis;
using GraphViewer.Graph.Results;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using NewGraphViewer.Properties;
using System.Linq;

namespace GraphViewer.Graph
{
    public class AxisCreationFactory
    {
        /// <summary>
        /// X axes are keyed by getKey("", unit), so series with the same X unit share one axis
        /// whatever their titles are.
        /// </summary>
        private Dictionary<string, Tuple<LinearAxisMinorTicks, AxisViewModel>> mXAxisDictionary = new Dictionary<string, Tuple<LinearAxisMinorTicks, AxisViewModel>>();

        /// <summary>
        /// Y axes are keyed by getKey(title, unit), so while ShareYAxes is true every series with
        /// the same unit shares one axis; for example, "bar" and "Bar" both map to "BAR".
        /// </summary>
        private Dictionary<string, Tuple<LinearAxisMinorTicks, AxisViewModel>> mYAxisDictionary = new Dictionary<string, Tuple<LinearAxisMinorTicks, AxisViewModel>>();

        /// <summary>
        /// This field is static, so the sharing mode, and with it the Y key scheme, is common to
        /// every factory instance.
        /// </summary>
        private static bool shareYAxes;

        /// <summary>
        /// Holds the last location handed out by XAxisPosition, so successive X axes alternate.
        /// </summary>
        private AxisLocation mLastXAxisPosition = AxisLocation.Bottom;

        public AxisViewModel GetXViewModel(string units)
        {
            string key = getKey("", units);

            // The Dictionary indexer throws KeyNotFoundException if GetXAxis has not yet created
            // an axis for this unit.
            return mXAxisDictionary[key].Item2;
        }

        public AxisViewModel GetYViewModel(IGraphData yGraphData)
        {
            string key = getKey(yGraphData.LineSeriesTitle, yGraphData.YUnit);

            return mYAxisDictionary[key].Item2;
        }

        public void Push(string axisTitle, int startIndex, int endIndex)
        {
            string key = getKey("", axisTitle);
            // Forwards the zoom index range to the view model of the existing X axis for that
            // unit.
            mXAxisDictionary[key].Item2.Push(startIndex, endIndex);
        }

        public void Pop(string axisTitle)
        {
            string key = getKey("", axisTitle);
            mXAxisDictionary[key].Item2.Pop();
        }

        public AxisLocation XAxisPosition
        {
            get
            {
                // Reading this getter changes state: with no X axes it resets to Bottom, and
                // otherwise each read flips between Top and Bottom. GetXAxis reads it before
                // adding the new axis, so the first axis goes to Bottom, the second to Top and the
                // third to Bottom.
                if (mXAxisDictionary.Count == 0)
                {
                    mLastXAxisPosition = AxisLocation.Bottom;
                    return AxisLocation.Bottom;
                }

                if (mLastXAxisPosition == AxisLocation.Bottom)
                {
                    mLastXAxisPosition = AxisLocation.Top;
                }
                else
                {
                    mLastXAxisPosition = AxisLocation.Bottom;
                }

                return mLastXAxisPosition;
            }
        }

        private static void setAxisLableStyle(AxisViewModel avm, LinearAxis laxis)
        {
            // The label style is bound to the view model, so later changes to AxisFontSize or
            // AxisFormat restyle the labels in place; the fallbacks apply only when a binding
            // cannot resolve.
            Style lstyle = new Style(typeof(AxisLabel));

            Binding lBI;

            lBI = new Binding("AxisFontSize");
            lBI.Source = avm;
            lBI.FallbackValue = 12.0;

            lstyle.Setters.Add(new Setter { Property = AxisLabel.FontSizeProperty, Value = lBI });

            lBI = new Binding("AxisFormat");
            lBI.Source = avm;
            lBI.FallbackValue = "{0:F0}";

            lstyle.Setters.Add(new Setter { Property = AxisLabel.StringFormatProperty, Value = lBI });

            laxis.AxisLabelStyle = lstyle;
        }

        public static string getAxisFormat(int noOfDecimalPlaces)
        {
            // The braces are added outside string.Format because literal braces inside a format
            // string would need escaping; for example, 2 gives "{0:F2}", fixed-point with two
            // decimals.
            return "{" + string.Format("0:F{0}", noOfDecimalPlaces) + "}";
        }

        private static void setYGridLineStyle(AxisViewModel avm, LinearAxis laxis)
        {
            // Stroke and thickness are bound so that UpdateAxisColour can recolour the grid later;
            // a null colour or a failed binding falls back to light grey, each through its own
            // cloned brush.
            Style lstyle = new Style(typeof(Line));
            SolidColorBrush lqSCB = new SolidColorBrush(Colors.LightGray);

            Binding lBI;

            lBI = new Binding("GridYLineColour");
            lBI.Source = avm;
            lBI.TargetNullValue = lqSCB.CloneCurrentValue();
            lBI.FallbackValue = lqSCB.CloneCurrentValue();

            Setter lSetter = new Setter { Property = Line.StrokeProperty, Value = lBI };

            lstyle.Setters.Add(lSetter);

            lBI = new Binding("GridYLineStyle");
            lBI.Source = avm;
            lBI.FallbackValue = 1;

            Setter lSetter1 = new Setter { Property = Line.StrokeThicknessProperty, Value = lBI };

            lstyle.Setters.Add(lSetter1);

            laxis.GridLineStyle = lstyle;
        }

        private static void setXGridLineStyle(AxisViewModel avm, LinearAxis laxis)
        {
            Style lstyle = new Style(typeof(Line));
            SolidColorBrush lqSCB = new SolidColorBrush(Colors.LightGray);

            // The X grid stroke is fixed light grey and only its thickness follows GridXLineStyle,
            // so setting GridYLineColour on an X view model has no effect on these lines.
            Setter lSetter = new Setter { Property = Line.StrokeProperty, Value = new SolidColorBrush(Colors.LightGray) };

            lstyle.Setters.Add(lSetter);

            Binding lBI;

            lBI = new Binding("GridXLineStyle");
            lBI.Source = avm;
            lBI.FallbackValue = 1;

            Setter lSetter1 = new Setter { Property = Line.StrokeThicknessProperty, Value = lBI };

            lstyle.Setters.Add(lSetter1);

            laxis.GridLineStyle = lstyle;
        }

        public static bool ShareYAxes
        {
            get
            {
                return shareYAxes;
            }

            set
            {
                // Changing the mode does not re-key existing entries. Afterwards getKey gives
                // different Y keys, so earlier Y axes are no longer found and GetYAxis builds new
                // ones.
                if (value == shareYAxes)
                {
                    return;
                }

                shareYAxes = value;
            }
        }

        public static string getKey(string title, string unit)
        {
            // For example, title "Pump A" with unit "m/s" gives "PUMPAM/S" when not sharing and
            // "M/S" when sharing; upper-casing and removing spaces make "m / s" and "M/S" the same
            // key.
            return ((shareYAxes ? "" : title) + unit).ToUpper().Replace(" ", "");
        }

        public LinearAxis GetYAxis(IGraphData yGraphData)
        {
            string key = yGraphData.Key;

            // The stored Key is overwritten by the computed key for the lookup, and it is written
            // back only when the series has none, so an existing Key on the data is never changed.
            key = getKey(yGraphData.LineSeriesTitle, yGraphData.YUnit);

            if (string.IsNullOrEmpty(yGraphData.Key))
            {
                yGraphData.Key = key;
            }

            LinearAxisMinorTicks lAxis = null;

            // On reuse, this series' YStart/YEnd are passed to the existing view model and the
            // label style is applied again; the same control is returned, so several series plot
            // against one axis.
            if (mYAxisDictionary.ContainsKey(key))
            {
                lAxis = mYAxisDictionary[key].Item1;
                mYAxisDictionary[key].Item2.AddMaxMin(new double[] { yGraphData.YStart, yGraphData.YEnd });
                setAxisLableStyle(mYAxisDictionary[key].Item2, lAxis);
                return lAxis;
            }

            AxisViewModel lqYAxisVM = new AxisViewModel();
            lqYAxisVM.YUnit = yGraphData.YUnit;
            lqYAxisVM.LineSeriesTitle = yGraphData.LineSeriesTitle;
            lqYAxisVM.ShareYAxis = ShareYAxes;
            lqYAxisVM.AddMaxMin(new double[] { yGraphData.YStart, yGraphData.YEnd });

            lAxis = new LinearAxisMinorTicks();
            lAxis.DataContext = lqYAxisVM;
            // AxisFormat is taken from Places only after AddMaxMin has been called with this
            // series' range.
            lqYAxisVM.AxisFormat = getAxisFormat(lqYAxisVM.Places);

            setAxisLableStyle(lqYAxisVM, lAxis);

            // A shared axis serves several series, so it gets black text and takes its fonts and
            // grid settings from the application Settings; an unshared axis takes the series
            // colour so that it matches its line.
            if (ShareYAxes)
            {
                lqYAxisVM.Foreground = new SolidColorBrush(Colors.Black);
                Settings settings = Settings.Default;
                lqYAxisVM.FontSize = settings.YAxisFontSize.ToString();
                lqYAxisVM.AxisFontSize = settings.YAxisLabelFontSize;
                lqYAxisVM.FontFamily = settings.YAxisFontFamily;
                lqYAxisVM.FontWeight = settings.YAxisFontWeight;
                lqYAxisVM.FontStyle = settings.YAxisFontStyle;
                lqYAxisVM.ShowGrid = settings.ShowYGrid;
                lqYAxisVM.GridYLineStyle = settings.YGridLineThickness;
            }
            else
            {
                lqYAxisVM.Foreground = ColourSelector.GetBrushByIndex(yGraphData.Colour).CloneCurrentValue();
            }

            setYGridLineStyle(lqYAxisVM, lAxis);

            if (ShareYAxes)
            {
                lqYAxisVM.GridYLineColour = new SolidColorBrush(Colors.LightGray);
            }
            else
            {
                lqYAxisVM.GridYLineColour = ColourSelector.GetBrushByIndex(yGraphData.Colour).CloneCurrentValue();
            }

            lAxis.Orientation = AxisOrientation.Y;

            // Only axes created under the current sharing mode are counted, and ties go left:
            // counts of 0/0 give Left, 1/0 give Right and 1/1 give Left.
            var leftYAxesCount = mYAxisDictionary.Values.Count(a => a.Item1.Location == AxisLocation.Left && a.Item2.ShareYAxis == shareYAxes);
            var rightYAxesCount = mYAxisDictionary.Values.Count(a => a.Item1.Location == AxisLocation.Right && a.Item2.ShareYAxis == shareYAxes);

            if (leftYAxesCount <= rightYAxesCount)
            {
                lAxis.Location = AxisLocation.Left;
            }
            else
            {
                lAxis.Location = AxisLocation.Right;
            }

            // The Location binding below reads this string through AxisLocationConverter, which
            // maps any unrecognised string to Auto.
            lqYAxisVM.AxisPosition = lAxis.Location.ToString();

            BindingHelper.CreateBinding(lAxis, DisplayAxis.ShowGridLinesProperty, "ShowGrid");
            BindingHelper.CreateBinding(lAxis, DisplayAxis.TitleProperty, "YAxisTitle");
            BindingHelper.CreateBinding(lAxis, NumericAxis.MinimumProperty, "Start");
            BindingHelper.CreateBinding(lAxis, NumericAxis.MaximumProperty, "End");
            BindingHelper.CreateBinding(lAxis, LinearAxis.IntervalProperty, "Interval");
            BindingHelper.CreateBinding(lAxis, System.Windows.Controls.DataVisualization.Charting.Axis.LocationProperty, "AxisPosition", new AxisLocationConverter());

            // The as cast yields null if the resource is missing or is not a Style.
            lAxis.TitleStyle = Application.Current.Resources["axisTitleStyle"] as Style;

            Binding lBI;

            lBI = new Binding("Foreground");

            lBI.Source = lqYAxisVM;

            // The black fallback and null value keep the axis text visible if Foreground is unset
            // or the binding fails.
            lBI.FallbackValue = new SolidColorBrush(Colors.Black);
            lBI.TargetNullValue = new SolidColorBrush(Colors.Black);

            lAxis.SetBinding(Control.ForegroundProperty, lBI);

            // The entry is added only after setup; a duplicate key cannot reach this point because
            // of the early return above.
            mYAxisDictionary.Add(key, new Tuple<LinearAxisMinorTicks, AxisViewModel>(lAxis, lqYAxisVM));

            return lAxis;

        }

        public LinearAxis GetXAxis(IGraphData xGraphData)
        {
            string key = getKey("", xGraphData.XUnit);

            LinearAxisMinorTicks lAxis = null;

            // An existing X axis only widens: a stored range of 0..10 plus new data of 5..20 gives
            // 0..20, while narrower data leaves it unchanged. The Initial values move together
            // with Start and End.
            if (mXAxisDictionary.ContainsKey(key))
            {
                lAxis = mXAxisDictionary[key].Item1;
                AxisViewModel lqAvm = mXAxisDictionary[key].Item2;

                if (xGraphData.End > lqAvm.End)
                {
                    lqAvm.End = xGraphData.End;
                    lqAvm.InitialEnd = xGraphData.End;
                }

                if (xGraphData.Start < lqAvm.Start)
                {
                    lqAvm.Start = xGraphData.Start;
                    lqAvm.InitialStart = xGraphData.Start;
                }
            }
            else
            {
                AxisViewModel lqXAxisVM = new AxisViewModel();
                // The decimal places of a new X axis come from the data's start and end, and the
                // label format below is derived from them.
                lqXAxisVM.setPlaces(xGraphData.Start, xGraphData.End);
                lqXAxisVM.Places = lqXAxisVM.Places;
                lqXAxisVM.Start = xGraphData.Start;
                lqXAxisVM.InitialStart = xGraphData.Start;
                lqXAxisVM.Interval = xGraphData.Interval;
                lqXAxisVM.End = xGraphData.End;
                lqXAxisVM.InitialEnd = lqXAxisVM.End;
                lqXAxisVM.XUnit = xGraphData.XUnit;

                lAxis = new LinearAxisMinorTicks();

                lAxis.DataContext = lqXAxisVM;
                lqXAxisVM.AxisFormat = getAxisFormat(lqXAxisVM.Places);
                setAxisLableStyle(lqXAxisVM, lAxis);
                setXGridLineStyle(lqXAxisVM, lAxis);
                lqXAxisVM.GridYLineColour = new SolidColorBrush(Colors.LightGray);
                lAxis.Orientation = AxisOrientation.X;
                // This is read before the Add below, so the alternation treats this axis as the
                // next one.
                lAxis.Location = XAxisPosition;
                lqXAxisVM.AxisPosition = lAxis.Location.ToString();

                BindingHelper.CreateBinding(lAxis, DisplayAxis.ShowGridLinesProperty, "ShowGrid");
                // The title of the X axis is the unit text itself.
                BindingHelper.CreateBinding(lAxis, DisplayAxis.TitleProperty, "XUnit");
                BindingHelper.CreateBinding(lAxis, NumericAxis.MinimumProperty, "Start");
                BindingHelper.CreateBinding(lAxis, NumericAxis.MaximumProperty, "End");
                BindingHelper.CreateBinding(lAxis, System.Windows.Controls.DataVisualization.Charting.Axis.LocationProperty, "AxisPosition", new AxisLocationConverter());

                lAxis.TitleStyle = Application.Current.Resources["axisTitleStyle"] as Style;

                mXAxisDictionary.Add(key, new Tuple<LinearAxisMinorTicks, AxisViewModel>(lAxis, lqXAxisVM));
            }

            return lAxis;
        }

        /// <summary>
        /// After Clear, the next GetXAxis and GetYAxis calls create fresh controls, and the first X
        /// axis goes to Bottom again.
        /// </summary>
        internal void Clear()
        {
            mXAxisDictionary.Clear();
            mYAxisDictionary.Clear();
        }

        public void UpdateAxisColour(IGraphData yGraphData, SolidColorBrush colour)
        {
            // This throws if no Y axis exists for this series under the current key scheme.
            AxisViewModel lqAVM = GetYViewModel(yGraphData);

            // A shared axis stays black with a light-grey grid. The static flag is set to false
            // only to compute the per-series key, so that an axis created earlier in unshared mode
            // for this series takes the colour; the flag is then set back to true.
            if (ShareYAxes)
            {
                lqAVM.Foreground = new SolidColorBrush(Colors.Black);
                lqAVM.GridYLineColour = new SolidColorBrush(Colors.LightGray);
                shareYAxes = false;
                string key = getKey(yGraphData.LineSeriesTitle, yGraphData.YUnit);

                if (mYAxisDictionary.ContainsKey(key))
                {
                    AxisViewModel lUnitQAVM = mYAxisDictionary[key].Item2;
                    lUnitQAVM.Foreground = new SolidColorBrush(colour.Color);
                    lUnitQAVM.GridYLineColour = new SolidColorBrush(colour.Color);
                }

                shareYAxes = true;
                return;
            }

            // New brushes are built from colour.Color, so the view model never holds the caller's
            // brush instance.
            lqAVM.Foreground = new SolidColorBrush(colour.Color);
            lqAVM.GridYLineColour = new SolidColorBrush(colour.Color);
        }
    }
}
