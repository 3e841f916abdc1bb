/*
 * Builds chart Y axes from a series' axis settings and caches them by the settings' key, so every
 * series sharing a key gets the same axis instance. A new axis takes the AxisDTO as its
 * DataContext and binds its location, title, grid, visibility and range two-way to it, so edits on
 * either side flow through. The decimal places of the labels are not bound; instead the factory
 * listens for Places changes and rebuilds the label style.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using ResultReader.DTO;
using GraphViewer.Axis;
using GraphViewer.Converters;
using GraphViewer.Graph;
using ResultReader.Factories;

namespace GraphViewer.Factories
{
   public static class AxisCreationFactory
   {
      /// <summary>
      /// Static, so cached axes and their PropertyChanged subscriptions persist across calls;
      /// nothing here removes an entry.
      /// </summary>
      private static Dictionary<string, LinearAxisMinorTicks> mAxis = new Dictionary<string, LinearAxisMinorTicks>();
      public static LinearAxis GetYAxis( TitlesDTO lTitlesItem )
      {
         string key = lTitlesItem.YData.key;
         LinearAxisMinorTicks laxis = null;
         if ( mAxis.ContainsKey( key ) )
         {
            // A cached axis is returned unchanged, still bound to the YData it was first built
            // with.
            laxis = mAxis[ key ];
         }
         else
         {
            // The position is set on the DTO before the binding is created, so the two-way binding
            // starts from this value.
            lTitlesItem.YData.AxisPosition = DataDtoFactory.YAxisPosition;

            laxis = new LinearAxisMinorTicks();

            laxis.DataContext = lTitlesItem.YData;
            // The resource lookups use as, so a missing key leaves the style null.
            laxis.GridLineStyle = Application.Current.Resources[ "gridLineStyle" ] as Style;

            setAxisLableStyle( lTitlesItem.YData, laxis );

            Binding location = new Binding();
            location.Path = new PropertyPath( "AxisPosition" );
            location.Mode = BindingMode.TwoWay;
            location.Converter = new AxisLocationConverter();
            laxis.SetBinding( LinearAxis.LocationProperty, location );

            Binding title = new Binding();
            title.Path = new PropertyPath( "AxisTitle" );
            title.Mode = BindingMode.TwoWay;
            laxis.SetBinding( LinearAxis.TitleProperty, title );

            Binding grid = new Binding();
            grid.Path = new PropertyPath( "ShowGrid" );
            grid.Mode = BindingMode.TwoWay;
            laxis.SetBinding( LinearAxis.ShowGridLinesProperty, grid );

            Binding show = new Binding();
            show.Path = new PropertyPath( "ShowAxis" );
            show.Mode = BindingMode.TwoWay;
            show.Converter = new AxisShowConverter();
            laxis.SetBinding( LinearAxis.VisibilityProperty, show );

            Binding minimum = new Binding();
            minimum.Path = new PropertyPath( "Start" );
            minimum.Mode = BindingMode.TwoWay;
            laxis.SetBinding( LinearAxis.MinimumProperty, minimum );

            Binding maximum = new Binding();
            maximum.Path = new PropertyPath( "End" );
            maximum.Mode = BindingMode.TwoWay;
            laxis.SetBinding( LinearAxis.MaximumProperty, maximum );

            Binding interval = new Binding();
            interval.Path = new PropertyPath( "Interval" );
            interval.Mode = BindingMode.TwoWay;
            laxis.SetBinding( LinearAxis.IntervalProperty, interval );

            laxis.TitleStyle = Application.Current.Resources[ "axisTitleStyle" ] as Style;
            laxis.Orientation = AxisOrientation.Y;
            mAxis.Add( key, laxis );
            // Subscribed only when the axis is created, so each key gets one handler.
            lTitlesItem.YData.PropertyChanged += axisDTO_PropertyChanged;
         }

         return laxis;
      }

      private static void setAxisLableStyle( AxisDTO axisDTO, LinearAxis laxis )
      {
         // Doubled braces escape to literal ones: Places 3 gives the format string {0:F3}, which
         // shows three decimals.
         string formattr = string.Format( "{{0:F{0}}}", axisDTO.Places );

         var baseStyle = Application.Current.Resources[ "axisLableStyleTest" ] as Style;
         // A new Style based on the shared resource is built each time, because a style already
         // applied to an axis is sealed and cannot take new setters.
         var style = new Style( typeof( AxisLabel ), baseStyle );

         style.Setters.Add( new Setter
         {
            Property = AxisLabel.StringFormatProperty,
            Value = formattr
         } );

         laxis.AxisLabelStyle = style;
      }

      private static void axisDTO_PropertyChanged( object sender, PropertyChangedEventArgs e )
      {
         // Only a Places change alters the label format; other properties reach the axis through
         // its bindings.
         if( e.PropertyName.Equals( "Places", System.StringComparison.CurrentCultureIgnoreCase ) )
         {
            AxisDTO dto = sender as AxisDTO;
            string key = dto.key;
            // The key comes from the changed DTO, so the axis rebuilt is the cached one for that
            // key.
            if( mAxis.ContainsKey( key ) )
            {
               LinearAxis axis = mAxis[ key ];
               setAxisLableStyle( dto, axis );
            }
         }
      }
   }
}
