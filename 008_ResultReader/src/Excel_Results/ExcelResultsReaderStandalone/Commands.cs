/*
 * Defines the application's WPF routed commands as shared static instances: exit, three CSV
 * exports and a folder browse. Windows can bind menu items and buttons to them and handle them
 * through command bindings.
 */
using System.Timers;
using System.Windows.Input;

namespace ExcelResultsReaderStandalone
{
    public class Commands
    {
        private static RoutedUICommand exit;
        private static RoutedUICommand createCSV;
        private static RoutedUICommand createTimeCSV;
        private static RoutedUICommand createDistCSV;
        private static RoutedUICommand browse;

        public static RoutedUICommand Exit
        {
            get {return exit;}
        }

        public static RoutedUICommand CreateCSV
        {
            get { return createCSV; }
        }

        public static RoutedUICommand CreateTimeCSV
        {
            get { return createTimeCSV; }
        }

        public static RoutedUICommand CreateDistCSV
        {
            get { return createDistCSV; }
        }

        public static RoutedUICommand Browse
        {
            get { return browse; }
        }

        /// <summary>
        /// Runs once, before any property is first read, so each getter returns the same instance.
        /// In each constructor call the first argument is the display text, the second is the
        /// command name, and Commands is the owner type.
        /// </summary>
        static Commands()
        {
            exit = new RoutedUICommand("Exit", "Exit", typeof(Commands));
            createCSV = new RoutedUICommand("Create CSV from selected results", "CreateCSV", typeof(Commands));
            createTimeCSV = new RoutedUICommand("Create Time CSV from selected results", "CreateTimeCSV", typeof(Commands));
            createDistCSV = new RoutedUICommand("Create Distance CSV from selected results", "CreateDistCSV", typeof(Commands));
            browse = new RoutedUICommand("Select folder to save distance results in", "Browse", typeof(Commands));
        }
    }
}
