/*
 * A StackPanel that displays the element passed to Show. Assigning Selection collapses the panel
 * for null and makes it visible otherwise, then raises VisibilityChanged. For a non-null selection
 * it then calls AddHeader followed by AddChildren. Both of these are empty virtual hooks that a
 * subclass overrides to fill the panel.
 */
using System;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate.PropertyGrid
{
    public class PropertyGrid : StackPanel
    {
        public PropertyGrid()
            : this(true)
        {
        }

        public PropertyGrid(bool includeByDefault)
        {
        }

        /// <summary>
        /// Raised on every UpdateVisibility call, even when the visibility did not change, and
        /// always with null event args.
        /// </summary>
        public event EventHandler VisibilityChanged;

        public void UpdateVisibility(bool visible)
        {
            this.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            if (VisibilityChanged != null)
            {
                VisibilityChanged(this, null);
            }
        }

        public void Show(IElement newSelection)
        {
            Selection = newSelection;
        }

        public IElement Selection
        {
            get { return mSelection; }
            protected set
            {
                        // Visibility is updated before the content hooks run, so VisibilityChanged
                        // handlers see the new selection but not yet the new contents.
                        mSelection = value;
                        //Update visibility here
                        if (mSelection != null)
                        {
                            UpdateVisibility(true);
                        }
                        else
                        {
                            UpdateVisibility(false);
                        }
                        UpdateContents();
            }
        }

        private IElement mSelection;

        private void UpdateContents()
        {
            if (Selection == null) { return; }
            AddHeader();
            AddChildren();
        }

        protected virtual void AddChildren()
        {

        }

        protected virtual void AddHeader()
        {
            
        }
        
        /// <summary>
        /// Builds a caption: a dark olive green TextBlock with font size 12 and a bottom margin of
        /// 8. It ignores hit testing, so clicks pass through to the element beneath it.
        /// </summary>
        private static UIElement GetTitleControl(string title)
        {
            TextBlock myTextBlock = new TextBlock();
            myTextBlock.IsHitTestVisible = false;

            myTextBlock.Text = title;
            myTextBlock.FontSize = 12;

            myTextBlock.Margin = new Thickness(0, 0, 0, 8);
            myTextBlock.Foreground = new SolidColorBrush(Colors.DarkOliveGreen);
            return myTextBlock;
        }
    }
}
