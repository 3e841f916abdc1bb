/*
 * Draws optional high and low companion lines for a title when its ShowHigh or ShowLow flag
 * changes. Each line's series is built the first time its flag turns on. It uses the title's high
 * or low point collection, the title's colour and a Y axis made for the title. The series is then
 * kept, so later toggles only show or hide it on the axes of the main series found by the title's
 * Guid.
 */
using GraphViewer.Factories;
using ResultReader.DTO;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;

namespace GraphViewer.Controllers
{
    /// <summary>
    /// Holds at most one high series and one low series, each created the first time its flag is
    /// true.
    /// </summary>
    public class HighLowController
    {
        private LineSeries mLowLineSeries;
        private LineSeries mHighLineSeries;
        private NewGraphViewer.MainWindow mWindow;

        public HighLowController(NewGraphViewer.MainWindow window)
        {
            mWindow = window;
        }

        /// <summary>
        /// Only ShowHigh and ShowLow lead to drawing; any other property name changes nothing on
        /// the chart.
        /// </summary>
        public void lTdto_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var lTitlesDto = sender as TitlesDTO;
            if (e.PropertyName.Equals("LowValue"))
            {
                var lPoints = lTitlesDto.LowValue;
            }
            else if (e.PropertyName.Equals("HighValue"))
            {
                var lPoints = lTitlesDto.HighValue;
            }
            else if (e.PropertyName.Equals("ShowHigh"))
            {
                showHigh(lTitlesDto);
            }
            else if (e.PropertyName.Equals("ShowLow"))
            {
                showLow(lTitlesDto);
            }
        }

        /// <summary>
        /// Creates the high series only the first time ShowHigh is true. The flag is then passed on
        /// so the control shows or hides the series on the title's axes.
        /// </summary>
        private void showHigh(TitlesDTO lTitlesDto)
        {
            if (lTitlesDto.ShowHigh && mHighLineSeries == null)
            {
                mHighLineSeries = CreateSeries(lTitlesDto);
                mHighLineSeries.Title = lTitlesDto.Title + " (high)";
                mHighLineSeries.ItemsSource = lTitlesDto.XYHighData;
            }
            mWindow.GraphControl.ShowOnAxesOf(lTitlesDto.Guid, mHighLineSeries, lTitlesDto.ShowHigh);
        }

        /// <summary>
        /// Same as showHigh, for the low line and XYLowData.
        /// </summary>
        private void showLow(TitlesDTO lTitlesDto)
        {
            if (lTitlesDto.ShowLow && mLowLineSeries == null)
            {
                mLowLineSeries = CreateSeries(lTitlesDto);
                mLowLineSeries.Title = lTitlesDto.Title + " (low)";
                mLowLineSeries.ItemsSource = lTitlesDto.XYLowData;
            }
            mWindow.GraphControl.ShowOnAxesOf(lTitlesDto.Guid, mLowLineSeries, lTitlesDto.ShowLow);
        }

        /// <summary>
        /// Builds a LineSeries that binds X and Y of each point. Its data point style derives from
        /// the window's ToolTipDataPointStyle with the background set to the title's Colour, so the
        /// points match the title. Its Y axis comes from AxisCreationFactory.
        /// </summary>
        private LineSeries CreateSeries(TitlesDTO lTitlesDto)
        {
            var lItem = new LineSeries()
            {
                Style = Application.Current.Resources["HighLowStyle"] as Style,
                DataContext = lTitlesDto,
                IndependentValuePath = "X",
                DependentValuePath = "Y",
            };

            var lToolTipDataPointStyle =
                (Style)mWindow.LayoutRoot.
                Resources["ToolTipDataPointStyle"];            // Style of the LineDataPoint
            // Derived from the parenty style - keep other aspects the same
            var lDataPointStyle =
              new Style(typeof(LineDataPoint),
              lToolTipDataPointStyle);
            // Specific to this series
            lDataPointStyle.Setters.Add(
                   new Setter()
                   {
                       Property =
            System.Windows.Controls.Control.BackgroundProperty,
                       Value = lTitlesDto.Colour
                   }
                  );


            lItem.DependentRangeAxis = AxisCreationFactory.GetYAxis(lTitlesDto);
            lItem.DataPointStyle = lDataPointStyle;

            lItem.DataContext = lTitlesDto;
            return lItem;
        }

    }

}
