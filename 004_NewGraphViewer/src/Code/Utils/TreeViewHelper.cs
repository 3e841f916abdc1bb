/*
 * Finds, selects and visits the TreeViewItem containers of a WPF TreeView whose items are data
 * objects, even when those containers have not been generated yet because a node is collapsed or
 * its panel virtualizes. GetTreeViewItem descends recursively: it expands each node, forces
 * template and layout so child containers exist, and matches by DataContext, collapsing branches
 * that did not hold the target. actOnAllItems walks every container the same way, calling a
 * delegate on each and restoring nodes it had to expand. expandAndSelectItem and deSelectItem
 * build on GetTreeViewItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NewGraphViewer
{
    //<
    //  ref.:  https://stackoverflow.com/questions/183636/expand-selected-item-in-treeview
    //>
    public class TreeViewHelper
    {
        /// <summary>
        /// param is passed unchanged to every call, giving the action shared data.
        /// </summary>
        public delegate void TreeViewItemDelegate( TreeViewItem item, object param );

        /// <summary>
        /// If no container holds the item nothing changes, though branches opened during the search
        /// are collapsed again.
        /// </summary>
        public static void expandAndSelectItem( TreeView tv, object item )
        {
            TreeViewItem tvi = GetTreeViewItem(tv, item);

            if (tvi != null)
            {
                tvi.IsSelected = true;

                tvi.IsExpanded = true;
            }
        }

        /// <summary>
        /// GetTreeViewItem finds the selected item's container; as a side effect, its ancestors are
        /// left expanded.
        /// </summary>
        public static void deSelectItem( TreeView tv )
        {
            object sel = tv.SelectedItem;

            if ( tv.SelectedItem != null )
            {
                TreeViewItem tvi = GetTreeViewItem( tv, sel );

                if ( tvi != null )
                {
                    tvi.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// The action runs on a parent before its children; the root TreeView itself is not passed
        /// to it, since it is not a TreeViewItem.
        /// </summary>
        public static void actOnAllItems( ItemsControl container, TreeViewItemDelegate acter, object param )
        {
            if ( container != null )
            {
                bool? expanded = null;

                if (container is TreeViewItem item)
                {
                    acter( item, param );

                    // expanded stays true for a node that was already open and becomes false only
                    // for one opened here, which is then collapsed again at the end.
                    expanded = true;

                    if ( item.IsExpanded == false )
                    {
                        container.SetValue( TreeViewItem.IsExpandedProperty, true );

                        expanded = false;
                    }
                }

                container.ApplyTemplate();

                // Looks for the template part named ItemsHost first, then searches the visual
                // tree, updating layout once if the presenter is not there yet.
                var itemsPresenter = (ItemsPresenter)container.Template.FindName( "ItemsHost", container );

                if ( itemsPresenter != null )
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    itemsPresenter = FindVisualChild<ItemsPresenter>( container );

                    if ( itemsPresenter == null )
                    {
                        container.UpdateLayout();

                        itemsPresenter = FindVisualChild<ItemsPresenter>( container );
                    }
                }

                Panel itemsHostPanel = null;

                if (itemsPresenter != null)
                {
                    // The items host panel is the presenter's first visual child; reading Children
                    // makes the panel connect its item generator before containers are requested.
                    itemsHostPanel = (Panel)VisualTreeHelper.GetChild( itemsPresenter, 0 );

                    _ = itemsHostPanel.Children;
                }

                var virtualizingPanel = itemsHostPanel as VirtualizingStackPanel;

                int count = container.Items.Count;

                for ( int i = 0; i < count; i++ )
                {
                    TreeViewItem subItem;

                    // A virtualizing panel is asked to bring index i into view first; otherwise
                    // ContainerFromIndex returns null for an unrealized item, and that child is
                    // skipped.
                    if ( virtualizingPanel != null )
                    {
                        virtualizingPanel.BringIndexIntoViewPublic( i );

                        subItem = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex( i );
                    }
                    else
                    {
                        subItem = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex( i );
                    }

                    if ( subItem != null )
                    {
                        actOnAllItems( subItem, acter, param );
                    }
                }

                if ( expanded.HasValue  &&  expanded == false )
                {
                    container.SetValue( TreeViewItem.IsExpandedProperty, false );
                }
            }
        }

        public static TreeViewItem GetTreeViewItem( ItemsControl container, object item )
        {
            if ( container != null )
            {
                // Plain == on object compares references, so the match must be the very data
                // object, not an equal copy.
                if ( container.DataContext == item )
                {
                    return container as TreeViewItem;
                }

                // Expanding the node makes WPF generate its child containers so they can be
                // searched.
                if ( container is TreeViewItem  &&  (container as TreeViewItem).IsExpanded == false )
                {
                    container.SetValue( TreeViewItem.IsExpandedProperty, true );
                }

                container.ApplyTemplate();

                var itemsPresenter = (ItemsPresenter)container.Template.FindName("ItemsHost", container);

                if ( itemsPresenter != null )
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    itemsPresenter = FindVisualChild<ItemsPresenter>( container );

                    if ( itemsPresenter == null )
                    {
                        container.UpdateLayout();

                        itemsPresenter = FindVisualChild<ItemsPresenter>( container );
                    }
                }

                var itemsHostPanel = (Panel)VisualTreeHelper.GetChild( itemsPresenter, 0 );

                _ = itemsHostPanel.Children;

                var virtualizingPanel = itemsHostPanel as VirtualizingStackPanel;

                int count = container.Items.Count;

                for ( int i = 0;  i < count;  i++ )
                {
                    TreeViewItem subItem;

                    if ( virtualizingPanel != null )
                    {
                        virtualizingPanel.BringIndexIntoViewPublic( i );

                        subItem = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex( i );
                    }
                    else
                    {
                        subItem = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex( i );

                        // Without virtualization the container already exists; BringIntoView
                        // scrolls to it.
                        subItem?.BringIntoView();
                    }

                    if ( subItem != null )
                    {
                        TreeViewItem resultItem = GetTreeViewItem( subItem, item );

                        if ( resultItem != null )
                        {
                            return resultItem;
                        }
                        else
                        {
                            // A branch without the target is collapsed, even one the user had
                            // open, so only the path to the found item stays expanded.
                            subItem.IsExpanded = false;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first: each child is tested before its subtree, and the first match in child order
        /// is returned; null when none exists.
        /// </summary>
        private static T FindVisualChild<T>( System.Windows.Media.Visual visual ) where T : System.Windows.Media.Visual
        {
            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(visual); i < count; i++)
            {
                var child = (System.Windows.Media.Visual)VisualTreeHelper.GetChild( visual, i );

                if (child != null)
                {
                    T correctlyTyped = child as T;

                    if (correctlyTyped != null)
                    {
                        return correctlyTyped;
                    }

                    T descendent = FindVisualChild<T>( child );

                    if (descendent != null)
                    {
                        return descendent;
                    }
                }
            }
            return null;
        }
    }
}
