/*
 * Loads the XAML of the window used for ExecutingCountDisplayViewModel dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class ExecutingCountDisplayWindow : Window
    {
        public ExecutingCountDisplayWindow()
        {
            InitializeComponent();
        }
    }
}
