using System.Windows;
using System.Windows.Controls;

namespace NewGraphViewer.Views
{
    /// <summary>
    /// A tree of the loaded results files: selecting an item selects it in the view model, and the first
    /// file opens when a file is loaded.
    /// </summary>
    public class GraphTreeView : UserControl
    {
        protected void Hook(TreeView tree)
        {
            tree.SelectedItemChanged += (s, e) => TreeViewGraphsHelper.selectedItemChanged(DataContext as GraphViewerVM, e.NewValue);
            Loaded += (s, e) => TreeViewGraphsHelper.UserControl_Loaded(DataContext as GraphViewerVM, (o, a) => TreeViewGraphsHelper.vm_Changed(tree));
        }
    }

    public partial class TimeGraphs : GraphTreeView
    {
        public TimeGraphs()
        {
            InitializeComponent();
            Hook(treeViewGraphs);
        }
    }

    public partial class DistanceGraphs : GraphTreeView
    {
        public DistanceGraphs()
        {
            InitializeComponent();
            Hook(treeViewGraphsDistance);
        }
    }

    public partial class PressureEnvelope : GraphTreeView
    {
        public PressureEnvelope()
        {
            InitializeComponent();
            Hook(treeViewGraphsDistance);
        }
    }
}
