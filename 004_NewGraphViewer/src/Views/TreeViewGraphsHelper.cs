/*
 * Static glue between a graph TreeView and a GraphViewerVM: double-clicking a selected TitlesDTO
 * item runs its ShowGraph command, selection changes are routed by item type, and a Changed
 * subscription lets the view expand the first root item.
 */
using ResultReader.DTO;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewGraphViewer.Views
{
    public class TreeViewGraphsHelper
    {
        public delegate void Vm_ChangedDelegate(object sender, EventArgs e);

        public static void OnItemMouseDoubleClick(object sender)
        {
            if (sender is TreeViewItem)
            {
                TreeViewItem tvi = sender as TreeViewItem;
                if (tvi.IsSelected && tvi.Header is TitlesDTO)
                {
                    (tvi.Header as TitlesDTO).ShowGraph.Execute(null);
                }
            }
        }

        public static void selectedItemChanged(GraphViewerVM vm, object newValue)
        {
            if (vm != null)
            {
                // TitlesDTO items go straight to SelectedGraph; result and movie items go through
                // SelectionChanged; anything else is ignored.
                if (newValue is TitlesDTO)
                {
                    vm.SelectedGraph = newValue as TitlesDTO;
                }
                else if (newValue is ResultsDTO || newValue is MovieTitlesDTO)
                {
                    vm.SelectionChanged(newValue);
                }
            }
        }

        public static void vm_Changed(TreeView treeViewGraph)
        {
            // Only expands: an already open item, or a first container not generated yet, is left
            // as is.
            if (treeViewGraph.ItemContainerGenerator.ContainerFromIndex(0) is TreeViewItem item && !item.IsExpanded)
                item.IsExpanded = true;
        }

        public static void UserControl_Loaded(GraphViewerVM vm, Vm_ChangedDelegate vmc)
        {
            if (vm != null)
            vm.Changed += new ChangedEventHandler(vmc);
        }
    }
}
