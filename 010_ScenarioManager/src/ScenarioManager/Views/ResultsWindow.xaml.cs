/*
 * Loads the XAML of the window shared by steady-state and transient results dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class ResultsWindow : Window
    {
        public ResultsWindow()
        {
            InitializeComponent();
        }
    }
}
