/*
 * Keeps the annotation figures shown on one canvas and exposes WPF commands that delete them. The
 * figure list gets a back-reference to this object, so figures added through Add are given this
 * drawing and handed its Canvas through OnAddingToCanvas. The delete commands are built on first
 * access and cached, and all of them route through deleteThese, which removes a figure together
 * with the points it depends on, or removes the figure that depends on it. Selection changes are
 * announced through SelectedItemChanged and through property notifications for data binding.
 */
using GraphViewer.Graph.Annotation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewGraphViewer.Graph
{
    // This class handles the logic for the list of objects on the graph window.
    public class GraphDrawing : INotifyPropertyChanged
    {
        private Canvas canvas;
        private GraphFigureList figures;
        /// <summary>
        /// Backing fields for the command properties below; each stays null until its property is
        /// first read.
        /// </summary>
        private ICommand deleteAllArrowsCommand;
        private ICommand deleteAllTextsCommand;
        private ICommand deleteAllAnnotationCommand;
        private ICommand deleteCommand;


        /// <summary>
        /// Raised only when RaiseSelectedItemChanged is called; this class does not watch
        /// IsSelected on the figures itself.
        /// </summary>
        public event EventHandler<GraphSelectionChangedEventArgs> SelectedItemChanged;

        public GraphDrawing(Canvas canvas)
        {
            Canvas = canvas;
            Figures = new GraphFigureList();
            TextFontSize = 14;
        }

        public void RaiseSelectedItemChanged(IEnumerable<IGraphFigure> selected)
        {
            if (SelectedItemChanged != null)
            {
                // The sequence is passed as given. If it is the deferred query from
                // GetSelectedFigures, handlers see the selection as it is when they enumerate it,
                // not as it was when the event was raised.
                SelectedItemChanged(this, new GraphSelectionChangedEventArgs(selected));
            }
        }

        public double TextFontSize { get; set; }

        public IEnumerable<IGraphFigure> GetSelectedFigures()
        {
            return Figures.Where(f => f.IsSelected);
        }

        public Canvas Canvas
        {
            get => canvas;
            set
            {
                canvas = value;
                RaisePropertyChanged("Canvas");
            }
        }

        public void Add(IEnumerable<IGraphFigure> figures)
        {
            // ToArray turns the sequence into an array so the list's params overload handles it;
            // an empty sequence adds nothing.
            Figures.Add(figures.ToArray());
        }

        public void Add(params IGraphFigure[] figures)
        {
            Figures.Add(figures);
        }
        
        public GraphFigureList Figures
        {
            get => figures;
            set
            {
                figures = value;
                // The back-reference lets the list give this drawing to new figures and reach
                // Canvas whenever figures are added or removed. A null list is stored without it.
                if (figures != null)
                {
                    figures.Drawing = this;
                }
            }
        }
        /// <summary>
        /// Deletes all Arrows
        /// </summary>
        public ICommand DeleteAllArrowsCommand
        {
            get
            {
                // Built on first read and cached. It is enabled while at least one figure's type()
                // equals typeof(GraphArrow), and it deletes those figures through deleteThese.
                return deleteAllArrowsCommand ??
                       (deleteAllArrowsCommand = new RelayCommand(
                           "DeleteAllArrows",
                           i => 
                           { deleteThese(Figures.Where( f => f.type() == typeof(GraphArrow)).ToList());
                           }, 
                           o => Figures.Any(f => f.type() == typeof(GraphArrow))));
            }
        }

        /// <summary>
        /// Deletes all Texts
        /// </summary>
        public ICommand DeleteAllTextsCommand
        {
            get
            {
                return deleteAllTextsCommand ??
                       (deleteAllTextsCommand = new RelayCommand(
                           "DeleteAllTexts",
                           i => {  deleteThese(Figures.Where( f => f.type() == typeof(GraphText)).ToList()); },
                           o => Figures.Any(f => f.type() == typeof(GraphText))));
            }
        }

        /// <summary>
        /// Deletes all Annotations
        /// </summary>
        public ICommand DeleteAllAnnotationCommand
        {
            get
            {
                // Passes every figure to deleteThese; enabled while the list is not empty.
                return deleteAllAnnotationCommand ??
                       (deleteAllAnnotationCommand = new RelayCommand(
                           "DeleteAllAnnotations",
                           i => { deleteThese(Figures.ToList()); },
                           o => Figures.Count() > 0));
            }
        }

        /// <summary>
        /// For each figure in the given list, either the figure goes together with its
        /// dependencies, or, when something depends on it, the first dependent and that dependent's
        /// dependencies are removed instead. Only the first dependent is removed, so any others
        /// stay. Example: passing one end point of an arrow whose dependencies are both points
        /// removes both points and the arrow. Every caller passes a ToList copy because Figures
        /// changes while this loop runs. A figure that an earlier step already removed is removed
        /// again, which Collection.Remove treats as a no-op that returns false.
        /// </summary>
        private void deleteThese(List<IGraphFigure> these)
        {
            foreach (IGraphFigure f in these)
            {
                if (f.Dependents.Count == 0) // Deleted figure has no dependents
                {
                    f.Dependencies.ForEach(fg => Figures.Remove(fg));
                    Figures.Remove(f);
                }
                else // Object figure is dependant on point
                {
                    IGraphFigure dependent = f.Dependents.First();
                    dependent.Dependencies.ForEach(fg => Figures.Remove(fg));
                    Figures.Remove(dependent);
                }
            }
        }

        /// <summary>
        /// Deletes all selected Annotations
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                // Enabled while any figure is selected. The Delete key handler calls Execute on it
                // directly.
                return deleteCommand ?? (deleteCommand = new RelayCommand(
                           "Delete",
                           i => { delete();  } , o =>
                           { return Figures.Any(f => f.IsSelected); }));
            }
            set { }
        }

        private void delete()
        {
            deleteThese(Figures.Where(f => f.IsSelected).ToList());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        internal void ClearAllSelects()
        {
            // Resets IsSelected on every figure and redraws each one, so the unselected look shows
            // at once.
            Figures.ForEach(f => { f.IsSelected = false; f.UpdateVisual(); });
        }
        private bool hasFigureSelected;
        /// <summary>
        /// Set from outside by the mouse handling. Here it only raises a property change for
        /// bindings.
        /// </summary>
        public bool HasFigureSelected
        {
            get
            {
                return hasFigureSelected;
            }
            set
            {
                hasFigureSelected = value;
                RaisePropertyChanged("HasFigureSelected");
            }
        }
    }

    public class GraphSelectionChangedEventArgs : EventArgs
    {
        public IEnumerable<IGraphFigure> SelectedFigures { get; set; }

        public GraphSelectionChangedEventArgs()
        {
            // An empty default means handlers need no null check after the parameterless
            // constructor. The other constructor overwrites it with the value passed.
            SelectedFigures = Enumerable.Empty<IGraphFigure>();
        }

        public GraphSelectionChangedEventArgs(IEnumerable<IGraphFigure> selection) : this()
        {
            SelectedFigures = selection;
        }
    }

    /// <summary>
    /// Adapts two delegates to ICommand, and a null canExecute means the command is always enabled.
    /// CanExecuteChanged is forwarded to CommandManager.RequerySuggested, so WPF re-evaluates the
    /// predicates on its own after input.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;
        public string DisplayName { get; private set; }

        public RelayCommand(string name, Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            DisplayName = name;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public void Execute(object parameter)
        {
            // Does not check CanExecute first. A direct call with nothing selected therefore
            // reaches deleteThese with an empty list.
            execute(parameter);
        }
    }
}
