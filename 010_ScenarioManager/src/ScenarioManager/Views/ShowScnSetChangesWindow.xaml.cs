/*
 * Loads the XAML of the window used for ShowScnSetChangesViewModel dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class ShowScnSetChangesWindow : Window
    {
        public ShowScnSetChangesWindow()
        {
            InitializeComponent();
        }
    }
}
