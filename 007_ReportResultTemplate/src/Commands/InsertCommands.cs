/*
 * Declares four WPF routed UI commands: insert a complete report, insert a selected resource,
 * update the current report and close the current report. A static constructor creates each
 * command once, with display text, a name and InsertCommands as owner type. Read-only static
 * properties hand out those same instances, so every binding or handler shares one object per
 * command.
 */
using System.Windows.Input;

namespace ReportGeneratorTemplate.Commands
{
    /// <summary>
    /// Contains MS Word's toolbar and menu commands.
    /// </summary>
    public class InsertCommands
    {
        private static RoutedUICommand insertCompleteReport;
        private static RoutedUICommand insertSelectedResource;
        private static RoutedUICommand updateCurrentReport;
        private static RoutedUICommand closeCurrentReport;

        /// <summary>
        /// Runs once before any static member is used, so the properties never return null; the
        /// commands carry no input gestures.
        /// </summary>
        static InsertCommands()
        {
            insertCompleteReport = new RoutedUICommand("Insert Content", "InsertCompleteReport", typeof(InsertCommands));
            insertSelectedResource = new RoutedUICommand("Insert Resource", "InsertSelectedResource", typeof(InsertCommands));
            
            updateCurrentReport = new RoutedUICommand("Update Report", "UpdateCurrentReport", typeof(InsertCommands));
            
            closeCurrentReport = new RoutedUICommand("Close Report", "CloseCurrentReport", typeof(InsertCommands));
        }
        
        /// <summary>
        /// Initializes a new instance of the InsertCommands class.
        /// </summary>
        public InsertCommands()
        {
        }
        
        public static RoutedUICommand InsertCompleteReport
        {
            get { return insertCompleteReport; }
        }

        public static RoutedUICommand InsertSelectedResource
        {
            get { return insertSelectedResource; }
        }
        
        public static RoutedUICommand UpdateCurrentReport
        {
            get { return updateCurrentReport; }
        }
        
        public static RoutedUICommand CloseCurrentReport
        {
            get { return closeCurrentReport; }
        }
    }
}
