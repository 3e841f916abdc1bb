/*
 * Base for a figure drawn on a WPF Canvas through one FrameworkElement of type T. A caller first
 * runs CreateFigure, which asks the subclass for its element and stores it in Shape with the
 * current ZIndex. OnAddingToCanvas and OnRemovingFromCanvas then put that element into a canvas or
 * take it out. Figures link to each other through Dependencies, the figures this one reads from,
 * and Dependents, a list that other code fills. Selection changes go out through PropertyChanged,
 * and subclasses redraw in UpdateVisual.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using NewGraphViewer.Graph;

#nullable enable

namespace GraphViewer.Graph.Annotation
{
    public abstract class AbstractGraphFigure<T> : IGraphFigure, INotifyPropertyChanged
        where T : FrameworkElement

    {
        /// <summary>
        /// Stays null until CreateFigure runs, so OnAddingToCanvas and UpdateVisual need
        /// CreateFigure to have run first.
        /// </summary>
        private T shape = null!;
        private GraphDrawing drawing = null!;
        private IEnumerable<IGraphFigure>? dependencies;
        private IList<IGraphFigure>? dependents;

        private bool isSelected;

        // tries to find a visual element located at the given point.
        public abstract IGraphFigure? HitTest(Point point);

        protected abstract T CreateShape();

        public void CreateFigure()
        {
            this.Shape = this.CreateShape();
        }

        public T Shape
        {
            get
            {
                return shape;
            }
            set
            {
                shape = value;
                // The z-order is copied onto the element only when the element is assigned; a
                // later ZIndex change reaches it only through OnAddingToCanvas.
                if (shape != null)
                {
                    Panel.SetZIndex(shape, this.ZIndex);
                }
            }
        }

        public virtual int ZIndex {get;set;}


        public virtual void OnAddingToCanvas(Canvas newContainer)
        {
            // Reapplies ZIndex because it may have changed since Shape was assigned.
            Panel.SetZIndex(this.Shape, this.ZIndex);
            newContainer.Children.Add(this.Shape);
        }

        public virtual void OnRemovingFromCanvas(Canvas leavingContainer)
        {
            leavingContainer.Children.Remove(this.Shape);
        }

        /// <summary>
        ///  Set shape properties which depend on dependencies
        /// </summary>
        public virtual void Recalculate()
        {
        }

        public GraphDrawing Drawing
        {
            get
            {
                return drawing;
            }

            set
            {
                drawing = value;
            }
        }

        public IEnumerable<IGraphFigure>? Dependencies
        {
            get
            {
                return dependencies;
            }

            set
            {
                dependencies = value;
            }
        }
        public IList<IGraphFigure> Dependents
        {
            get
            {
                // Created on first read, so the getter never returns null and callers may add to
                // the list directly.
                if (dependents == null)
                {
                    dependents = new List<IGraphFigure>();
                }

                return dependents;
            }
        }

        public virtual void UpdateVisual()
        {
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void RaisePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public Type type()
        {
            return GetType();
        }

        public bool Visible
        {
            get
            {
                // Always true; the setter discards its value.
                return true;
            }

            set
            {
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
                // Raised on every assignment, even when the value does not change.
                this.RaisePropertyChanged("IsSelected");
            }
        }

        public void RaiseGotFocus()
        {
            if (GotFocus != null)
            {
                // Handlers receive null in place of EventArgs.
                this.GotFocus(this, null!);
            }
        }

        public event EventHandler? GotFocus;
    }
}
