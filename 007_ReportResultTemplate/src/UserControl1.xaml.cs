/*
 * Code-behind for the user control that lists the loaded results in a tree and routes commands to
 * SimpleReportCreator. Each command handler builds a new creator and passes it the tree's current
 * selection or a file picked through GetFileName. The CanExecute handlers enable inserting for any
 * selection and updating only for an XDSET. Right-clicking a tree item focuses it first, so
 * commands from a context menu act on that item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ReportGeneratorTemplate.Lists;
using ReportGeneratorTemplate.DocumentCreators;

using ReportGeneratorTemplate.DTOs;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;

namespace ReportGeneratorTemplate
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public UserControl1()
        {
            InitializeComponent();
        }
        public void setResultsCollection()
        {            
            // Points the tree at the results collection held by the document object.
            treeView.ItemsSource = Globals.ThisDocument.results;
        }

        private void LayoutButton_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled or closed.
        /// Callers treat an empty string as do nothing.
        /// </summary>
        private string GetFileName()
        {
            string pathFile = "";
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "RESULTS"; // Default file name
            dlg.DefaultExt = ".xml"; // Default file extension
            dlg.Filter = "Results File (.xml)|*.xml"; // Filter files by extension
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // Open document
                pathFile = dlg.FileName;
            }
            return pathFile;
        }



        private void CommandBinding_Executed_InsertResource(object sender, ExecutedRoutedEventArgs e)
        {
            // A selection that is not an IElement arrives as null.
            IElement element = treeView.SelectedItem as IElement;
            SimpleReportCreator creator = new SimpleReportCreator();
            creator.InsertResource(element);

        }

        private void CommandBinding_CanExecute_InsertResource(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            // The command stays disabled until something in the tree is selected.
            if (treeView != null)
            {
                object node = treeView.SelectedItem;
                if (node != null)
                {
                    e.CanExecute = true;
                }
            }
        }

        private void CommandBinding_Executed_OpenReport(object sender, ExecutedRoutedEventArgs e)
        {
            string pathFile = GetFileName();
            if (!string.IsNullOrEmpty(pathFile))
            {
                // The wait cursor is cleared in finally, so a failing open does not leave it set.
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    SimpleReportCreator creator = new SimpleReportCreator();
                    creator.OpenReport(pathFile);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
        }

        private void CommandBinding_CanExecute_OpenReport(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void propertyGrid_VisibilityChanged(object sender, EventArgs e)
        {

        }

        private void CommandBinding_Executed_UpdateCurrentReport(object sender, ExecutedRoutedEventArgs e)
        {
            IElement element = treeView.SelectedItem as IElement;
            // The selection is read before the dialog opens, and CanExecute enables this command
            // only for an XDSET selection.
            string pathFile = GetFileName();
            if (!string.IsNullOrEmpty(pathFile))
            {
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    SimpleReportCreator creator = new SimpleReportCreator();
                    creator.UpdateReport(element, pathFile);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
        }

        private void CommandBinding_CanExecute_UpdateCurrentReport(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (treeView != null)
            {
                object node = treeView.SelectedItem;
                if (node != null && node is XDSET)
                {
                    e.CanExecute = true;
                }
            }
        }

        private void CommandBinding_Executed_CloseCurrentReport(object sender, ExecutedRoutedEventArgs e)
        {
            // The selected item is passed as an XDSET, and any other selection arrives as null.
            XDSET dataSource = treeView.SelectedItem as XDSET;
            SimpleReportCreator creator = new SimpleReportCreator();
            creator.CloseReport(dataSource);
        }

        private void treeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            //set the item which you right clicked on to IsSelected == true
            TreeViewItem treeViewItem = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;

            if (treeViewItem != null)
            {
                // Focusing a TreeViewItem selects it, which is what lets the commands above see
                // the right-clicked item.
                treeViewItem.Focus();
                // Marking the event handled stops it from going on to other handlers.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Climbs parents through VisualTreeHelper until the exact type T is found. A subclass of T
        /// does not match, and null comes back when the root is passed without a match.
        /// </summary>
        static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            while (source != null && source.GetType() != typeof(T))            
                source = VisualTreeHelper.GetParent(source);

            return source;
        }
    }
}
