using System.Windows.Controls;
using Prism.Events;
using ScenarioManager.ViewModels;
using Unity;

namespace ScenarioManager.Views
{
    // The scenario grid: the view of ScenarioSetDefViewModel, built from the module's container.
    public partial class ScenarioSetDefView : UserControl
    {
        public ScenarioSetDefView(IUnityContainer container)
        {
            InitializeComponent();
            DataContext = new ScenarioSetDefViewModel(container, container.Resolve<IEventAggregator>());
        }
    }
}
