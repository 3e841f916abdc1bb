/*
 * Loads the XAML of the window used for ExportScenarioModelViewModel dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class ExportScenarioModelWindow : Window
    {
        public ExportScenarioModelWindow()
        {
            InitializeComponent();
        }
    }
}
