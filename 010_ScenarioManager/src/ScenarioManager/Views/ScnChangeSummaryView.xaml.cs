/*
 * The change summary view's code-behind; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ScenarioManager.Views
{
    public partial class ScnChangeSummaryView : UserControl
    {
        public ScnChangeSummaryView()
        {
            InitializeComponent();
        }
    }
}
