/*
 * Loads the XAML of the window used for ProfilePointEditViewModel dialogs.
 */
using System.Windows;

namespace ScenarioManager.Views
{
    public partial class ProfilePointEditWindow : Window
    {
        public ProfilePointEditWindow()
        {
            InitializeComponent();
        }
    }
}
