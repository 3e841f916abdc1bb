/*
 * Loads the XAML of the window used for ShowScnChangesViewModel dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class ShowScnChangesWindow : Window
    {
        public ShowScnChangesWindow()
        {
            InitializeComponent();
        }
    }
}
