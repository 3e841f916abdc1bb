/*
 * Defines four routed UI commands, three chart export formats and a save-defaults action, as
 * static singletons. Bindings and handlers can then refer to the same command instances. Each
 * command is created once in the static constructor with its display text, name and owner type,
 * and is exposed through a read-only property.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphViewer.Commands
{
    public class ExportCommands
    {
        /// <summary>
        /// Runs once before any static member is first accessed, so every property below returns an
        /// already created command, never null.
        /// </summary>
        static ExportCommands()
        {
            exportChartToXps =
              new RoutedUICommand("XPS", "ExportChartToXps", typeof(ExportCommands));
            exportChartToPng =
              new RoutedUICommand("PNG", "ExportChartToPng", typeof(ExportCommands));
            exportChartToJpeg =
              new RoutedUICommand("JPEG", "ExportChartToJpeg", typeof(ExportCommands));
            saveDefaults =
              new RoutedUICommand("Save Defaults", "SaveDefaults", typeof(ExportCommands));
           
            
        }
        private static RoutedUICommand exportChartToXps;
        public static RoutedUICommand ExportChartToXps
        {
            get { return exportChartToXps; }
        }
        private static RoutedUICommand exportChartToPng;
        public static RoutedUICommand ExportChartToPng
        {
            get { return exportChartToPng; }
        }
        private static RoutedUICommand exportChartToJpeg;
        public static RoutedUICommand ExportChartToJpeg
        {
            get { return exportChartToJpeg; }
        }
        private static RoutedUICommand saveDefaults;
        public static RoutedUICommand SaveDefaults
        {
            get { return saveDefaults; }
        }
    }
}
