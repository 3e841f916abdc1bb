/*
 * Loads the XAML of the window used for NewScenarioSetViewModel dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class NewScenarioSetWindow : Window
    {
        public NewScenarioSetWindow()
        {
            InitializeComponent();
        }
    }
}
