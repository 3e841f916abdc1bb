using System;
using System.Collections.Generic;
using GraphViewer.Graph.Annotation;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewGraphViewer.Graph.Annotation
{
    /// <summary>
    /// Turns canvas mouse and keyboard input into creating arrows and texts, and selecting and
    /// dragging figures.
    /// </summary>
    public class GraphBehaviour : INotifyPropertyChanged
    {
        // Basic states in mouse event handling.
        private enum States { Start, Creating, Stop, Moving };

        /* private values */
        private readonly List<IGraphMovable> moving;
        private bool isAnnotating;
        private bool inArrowMode;
        private bool inTextMode;
        private GraphDrawing drawing;
        private Canvas parent;
        private States state = States.Stop;
        /// <summary>
        /// Figure under the last right press; kept so the matching preview release is handled the
        /// same way.
        /// </summary>
        private IGraphFigure rmbFoundFig;
        private Point initialPosition;
        /// <summary>
        /// The point checked by mouseOutOfBounds: the end of a new arrow, a new text's point, or
        /// the first moved item.
        /// </summary>
        private GraphPoint trackedPoint;

        public GraphBehaviour()
        {
            moving = new List<IGraphMovable>();
        }

        /* The annotation allowance flag. set to true if user wants to annotate. */
        public bool IsAnnotating
        {
            get => isAnnotating;
            set
            {
                // Only a change has effect. Turning annotation off clears all selections, so
                // Drawing must already be set.
                if (value != isAnnotating)
                {
                    isAnnotating = value;
                    if (!isAnnotating)
                    {
                        drawing.ClearAllSelects();
                    }
                    RaisePropertyChanged("IsAnnotating");
                }
            }
        }

        /* The flag which indicates if annotation (drawing) of arrows is allowed. */
        public bool InArrowMode
        {
            get => inArrowMode;
            set
            {
                inArrowMode = value;
                // IsAnnotating is true while either mode is on.
                IsAnnotating = inArrowMode || InTextMode;
            }
        }

        /* The flag which indicates if text is allowed to be created by the user. */
        public bool InTextMode
        {
            get => inTextMode;
            set
            {
                inTextMode = value;
                IsAnnotating = inArrowMode || InTextMode;
            }
        }

        /* GraphDrawing instance which the figures are drawn on. */
        public GraphDrawing Drawing
        {
            get => drawing;
            set
            {
                drawing = value;
                // Drawing must not be null. Input handlers move to the new drawing's canvas.
                Parent = drawing.Canvas;
                RaisePropertyChanged("Drawing");
            }
        }

        /* Canvas, which the user interacts with. */
        public Canvas Parent
        {
            get => parent;
            set
            {
                // Handlers are removed from the old canvas before being added to the new one, so
                // reassigning the same canvas keeps one subscription each.
                if (parent != null)
                {
                    parent.MouseLeftButtonDown -= SafeMouseDown;
                    parent.MouseRightButtonDown -= SafeRightMouseDown;
                    parent.PreviewMouseRightButtonDown -= SafePreviewRightMouseDown;
                    parent.PreviewMouseRightButtonUp -= SafePreviewRightMouseUp;
                    parent.MouseMove -= SafeMouseMove;
                    parent.MouseLeftButtonUp -= SafeMouseUp;
                    parent.MouseRightButtonUp -= SafeRightMouseUp;
                    parent.KeyDown -= SafeKeyDown;
                    parent.KeyUp -= SafeKeyUp;
                    parent.PreviewKeyUp -= SafePreviewKeyUp;
                }

                parent = value;

                if (parent != null)
                {
                    parent.MouseLeftButtonDown += SafeMouseDown;
                    parent.MouseRightButtonDown += SafeRightMouseDown;
                    parent.PreviewMouseRightButtonDown += SafePreviewRightMouseDown;
                    parent.PreviewMouseRightButtonUp += SafePreviewRightMouseUp;

                    /* Do not hookup PreviewMouseMove event, otherwise Drag'N'drop will not be invoked. */

                    parent.MouseMove += SafeMouseMove;

                    parent.MouseLeftButtonUp += SafeMouseUp;
                    parent.MouseRightButtonUp += SafeRightMouseUp;
                    parent.KeyDown += SafeKeyDown;
                    parent.KeyUp += SafeKeyUp;

                    parent.PreviewKeyUp += SafePreviewKeyUp;

                }
            }
        }

        /// <summary>
        /// Exceptions are swallowed so a failing handler does not reach the dispatcher.
        /// Right-button handlers run even when not annotating.
        /// </summary>
        private void SafePreviewRightMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                PreviewRightMouseButton(sender, e, false);
            }
            catch (Exception)
            {
            }
        }

        private void SafePreviewRightMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                PreviewRightMouseButton(sender, e, true);
            }
            catch (Exception)
            {
            }
        }

        private void PreviewRightMouseButton(object sender, MouseButtonEventArgs e, bool down)
        {
            if (down)
            {
                clearSelections();
                rmbFoundFig = Drawing.Figures.HitTest(e.GetPosition(Parent));
                if (rmbFoundFig!=null)
                {
                    rmbFoundFig.IsSelected = true;
                    rmbFoundFig.UpdateVisual();
                }
            }
            // When nothing was hit, the event is marked handled, so the bubbling
            // MouseRightButtonDown and SafeRightMouseDown do not run.
            e.Handled = rmbFoundFig == null;
        }

        private void SafeKeyDown(object sender, KeyEventArgs e)
        {
            // Outside annotation mode the event is passed on untouched.
            if (!IsAnnotating)
            {
                e.Handled = false;
                return;
            }
            try
            {
                KeyDown(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void SafeKeyUp(object sender, KeyEventArgs e)
        {
            if (!IsAnnotating)
            {
                e.Handled = false;
                return;
            }
            try
            {
                KeyUp(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void SafePreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!IsAnnotating)
            {
                e.Handled = false;
                return;
            }
            try
            {
                // Both PreviewKeyUp and KeyUp route here, so KeyUp can run twice for one key
                // release.
                KeyUp(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void SafeMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsAnnotating)
            {
                e.Handled = false;
                return;
            }
            try
            {

                MouseDown(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void SafeMouseMove(object sender, MouseEventArgs e)
        {
            if (!IsAnnotating)
            {
                e.Handled = false;
                return;
            }
            try
            {
                MouseMove(sender, e);
                // MouseMove marks the event handled; this resets it so other handlers still
                // receive mouse moves.
                e.Handled = false;
            }
            catch (Exception)
            {
            }
        }

        // Gets called when mouse up and click event occur in quick succession. 
        // Also mouse up event may occur after the mouse has moved out of the screen directly after a mouse click.
        private void SafeMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!IsAnnotating)
            {
                e.Handled = false;
                return;
            }
            try
            {
                MouseUp(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void SafeRightMouseDown(object sender, MouseButtonEventArgs e)
        {

            try
            {
                MouseDown(sender, e);
            }
            catch (Exception)
            {
            }
        }

        // Right click mouse button handlers. 
        private void SafeRightMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                RightMouseUp(sender, e);
            }
            catch (Exception)
            {
            }
        }

        // Override keyboard event handlers for users to interact with annotations.
        public virtual void KeyDown(object sender, KeyEventArgs e)
        {
            // Delete the selected figures.
            if (e.Key == Key.Delete && IsAnnotating)
            {
                // Keys reach the canvas only while it has focus, which MouseUp restores.
                Drawing.DeleteCommand.Execute(null);
            }
        }
        public virtual void KeyUp(object sender, KeyEventArgs e)
        {
        }

        // Setup state machines

        // Mouse down to start drawing arrow.
        public virtual void MouseDown(object sender, MouseButtonEventArgs e)
        {
            initialPosition = e.GetPosition(Parent);
            // Resets state and the moving list before the hit test, so a new press never continues
            // an old drag.
            clearSelections();
            IGraphFigure foundFigure = Drawing.Figures.HitTest(initialPosition);

            // to create new text box when in annotation mode with additional text mode selected and
            // user clicked on empty area of drawing.
            if (e.ChangedButton == MouseButton.Left && InTextMode && foundFigure == null)
            {
                // Create a control point to be drawn on the canvas.
                var p = new GraphPoint();
                // Define the text's dependency which consists of just that built point.
                var dependency = new List<IGraphFigure> { p };

                // Create a GraphText instance with a textbox.
                var text = GraphFactory.Create<GraphText>(Drawing, dependency);

                // Select the text's control point when the text gets focus.
                text.GotFocus += textBox_GotFocus;

                // Move the point into drawing space.
                p.MoveTo(initialPosition);
                // Stop keeps the following mouse moves from dragging or drawing.
                state = States.Stop;
                trackedPoint = p;
            }
            else if (e.ChangedButton == MouseButton.Right && e.ClickCount == 1)
            {
                if (foundFigure != null)
                {
                    
                    // Moving is set but the moving list stays empty, so nothing is dragged; the
                    // next move without the left button returns to Stop.
                    state = States.Moving;
                    foundFigure.IsSelected = true;

                    foundFigure.UpdateVisual();
                    Drawing.RaiseSelectedItemChanged(Drawing.GetSelectedFigures());
                    Drawing.HasFigureSelected = true;
                }
                else
                {
                    Drawing.HasFigureSelected = false;
                }
            }
            else if (foundFigure != null)
            {
               
                state = States.Moving;
                foundFigure.IsSelected = true;
                foundFigure.UpdateVisual();
                // Move the figure itself if it is movable, otherwise move its dependencies.
                if (foundFigure is IGraphMovable)
                {
                    moving.Add(foundFigure as IGraphMovable);
                }
                else
                {
                    // Each dependency is expected to be IGraphMovable; the figure moves by moving
                    // its points.
                    foundFigure.Dependencies.ForEach(d => moving.Add(d as IGraphMovable));
                }

                // Update UI with selected items for GraphText.
                Drawing.RaiseSelectedItemChanged(Drawing.GetSelectedFigures());
            }
            // Enter start when mouse clicked on an empty area of the drawing.
            else
            {
                // An empty-area press waits in Start; an arrow is only created once the mouse is
                // dragged far enough.
                state = States.Start;
            }
            e.Handled = true;
        }
        
        private void clearSelections()
        {
            Drawing.ClearAllSelects();
            moving.Clear();
            state = States.Stop;
        }

        // Select the control point of a text annotation when its text box gets focus.
        private void textBox_GotFocus(object sender, EventArgs e)
        {
            var textFig = sender as IGraphFigure;
            if (textFig != null)
            {
                // Reselect text annotation to bring up text menu.
                Drawing.ClearAllSelects();
                // The first dependency is treated as the text's control point.
                textFig.Dependencies.ElementAt(0).IsSelected = true;
                textFig.Dependencies.ElementAt(0).UpdateVisual();
                Drawing.RaiseSelectedItemChanged(Drawing.GetSelectedFigures());
            }
        }

        // Grace margin when mouse is out of canvas.
        private bool mouseOutOfBounds(Point position)
        {
            // Only the tracked point is checked, not the cursor; with no tracked point this is
            // always false.
            if (trackedPoint != null)
            {
                Point diff = new Point(position.X - trackedPoint.X, position.Y - trackedPoint.Y);

                // Grace margin - allow 8 pixels before discontinuing draw.
                double grace = 8.0;
                // Example: on a canvas 400 wide, maxWidth is 392, so a point at X 395 moving right
                // counts as out of bounds.
                double maxWidth = Parent.ActualWidth - grace;
                double maxHeight = Parent.ActualHeight - grace;

                // Point within the margin of an edge and moving further towards it.
                if ((trackedPoint.X <= grace && diff.X < 0) ||
                    (trackedPoint.X >= maxWidth && diff.X > 0) ||
                    (trackedPoint.Y <= grace && diff.Y < 0) ||
                    (trackedPoint.Y >= maxHeight && diff.Y > 0))
                {
                    return true;
                }
            }
            return false;
        }

        // Mouse move events for start when Arrow creation is allowed.
        // Mouse move events for creating and moving.
        public virtual void MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(Parent);
            if (state == States.Start && InArrowMode)
            {
                // Create a square area to start creating arrow when mouse is moved and 
                // is bigger than GraphPoint's square area of 12 by 12.
                if (position.Distance(initialPosition) > 12.0)
                {
                    // Instantiate 2 GraphPoint instances to create an arrow.
                    var start = new GraphPoint();
                    var end = new GraphPoint();
                    trackedPoint = end;

                    // Sets dependencies of control points, forming the arrow.
                    List<IGraphFigure> dependencies = new List<IGraphFigure>();
                    // Order matters: the first point is the arrow's start and the second its end.
                    dependencies.Add(start, end);
                    
                    // instantiate arrow.
                    GraphFactory.Create<GraphArrow>(Drawing, dependencies);
                    // Points are moved after creation because Create adds them to the drawing.
                    // Both start at the press position, giving a zero-length arrow.
                    start.MoveTo(initialPosition);
                    end.MoveTo(initialPosition);
                    state = States.Creating;
                }
            }
            else if (state == States.Creating)
            {
                if (e.LeftButton != MouseButtonState.Pressed || mouseOutOfBounds(position))
                {
                    // Creation ends through the same path as a real release once the button is up
                    // or the point reaches an edge.
                    MouseUp(sender, new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left));
                }
                else
                {
                    // Move end of arrow to cursor position.
                    trackedPoint.MoveTo(position);
                }
            }
            else if (state == States.Moving)
            {
                if (e.LeftButton != MouseButtonState.Pressed || mouseOutOfBounds(position))
                {
                    MouseUp(sender, new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left));
                }
                // Move dependencies of figure according to mouse distance moved.
                else
                {
                    // Delta since the last move, since initialPosition advances each time. Moving
                    // from (10,10) to (13,15) shifts every moving item by (3,5).
                    Point offset = position.Minus(initialPosition);
                    initialPosition = position;
                    moving.ForEach(m => m.MoveTo(m.Coordinates.Plus(offset)));

                    trackedPoint = (GraphPoint)moving.FirstOrDefault();
                }
            }
            e.Handled = true;
        }

        // Stop creating or moving figures.
        public virtual void MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Selection is kept; only the drag state is reset.
            state = States.Stop;
            moving.Clear();
            // Make sure parent canvas is focused so that events are captured.
            Parent.Focus();

        }

        public virtual void RightMouseUp(object sender, MouseButtonEventArgs e)
        {

        }
        public event PropertyChangedEventHandler PropertyChanged;

        /* Alert for property change. */
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    // Allow the modification to window coordinates.
    public static class PointExtensions
    {
        // Allow distance to be calculated between two points.
        public static double Distance(this Point p1, Point p2)
        {
            // Example: (0,0) to (3,4) gives 5.
            return ((p1.X - p2.X).Sqr() + (p1.Y - p2.Y).Sqr()).SquareRoot();
        }

        // Square a number.
        public static double Sqr(this double num)
        {
            return num*num;
        }

        // Square root for a number.
        public static double SquareRoot(this double num)
        {
            return Math.Sqrt(Math.Abs(num));
        }

        // Minus operation for points.
        public static Point Minus(this Point point, Point other)
        {
            return new Point(point.X - other.X, point.Y - other.Y);
        }

        // Plus operation for points.
        public static Point Plus(this Point point, Point other)
        {
            return new Point(point.X + other.X, point.Y + other.Y);
        }
    }

    // Annotation Factory.
    public class GraphFactory
    {
        public static IGraphFigure Create<T>(GraphDrawing drawing, IEnumerable<IGraphFigure> dependencies)
            where T : IGraphFigure, new()
        {
            // Drawing is set here, so GraphFigureList.Add keeps it instead of replacing it.
            var figure = new T { Drawing = drawing,  Dependencies = dependencies };
            figure.CreateFigure();
            // Add dependencies of the figure first
            drawing.Add(dependencies);
            // Added after its dependencies, so its points are already on the drawing before it
            // registers with them and recalculates.
            drawing.Add(figure);
            figure.RegisterWithDependencies();
            // move the visual to correct position based on dependencies.
            figure.RecalculateAndUpdateVisual();
            return figure;
        }
    }
}
