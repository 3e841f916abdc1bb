/*
 * A draggable control point drawn as a 12-pixel ellipse, which arrows and texts use as
 * dependencies. Moving it stores the new coordinates, asks each dependent to recalculate and
 * redraw, and then recentres its own ellipse. Its style keeps the ellipse transparent until the
 * mouse is over it or the point is selected. Selection also switches the fill from yellow to red.
 */
using GraphViewer.Graph.Annotation;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NewGraphViewer.Graph
{
    public class GraphPoint : AbstractGraphFigure<Ellipse>, IGraphMovable
    {
        private const int size = 12;

        public GraphPoint()
        {
            Shape = CreateShape();
        }

        protected override Ellipse CreateShape()
        {
            // A high ZIndex makes the figure list's HitTest prefer this point over an overlapping
            // figure with a lower ZIndex.
            ZIndex = 100;
            var point = new Ellipse
            {
                Width = size,
                Height = size,
                Fill = new SolidColorBrush(Colors.Yellow),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 0.5
            };
            // The DataContext is the point itself, so the IsSelected binding in the data trigger
            // below reads this object's property.
            point.DataContext = this;
            var defaultStyle = new Style();
            // Opacity is 0 by default; the mouse-over trigger and the IsSelected data trigger each
            // set it to 1.
            var setter = new Setter(UIElement.OpacityProperty, 0.0);
            defaultStyle.Setters.Add(setter);
            defaultStyle.TargetType = point.GetType();
            var trigger = new Trigger { Property = UIElement.IsMouseOverProperty, Value = true };
            setter = new Setter(UIElement.OpacityProperty, 1.0);
            trigger.Setters.Add(setter);
            defaultStyle.Triggers.Add(trigger);
            var binding = new Binding
            {
                Path = new PropertyPath("IsSelected")
            };
            var selectionTrigger = new DataTrigger
            {
                Binding = binding,
                Value = true
            };
            var selectedSetter = new Setter(UIElement.OpacityProperty, 1.0);
            selectionTrigger.Setters.Add(selectedSetter);
            defaultStyle.Triggers.Add(selectionTrigger);
            point.Style = defaultStyle;
            return point;
        }

        public void MoveTo(Point position)
        {
            Coordinates = position;
            // Dependents are recalculated before this point redraws, so an attached arrow follows
            // the point while it is dragged.
            Dependents.ForEach(d => d.RecalculateAndUpdateVisual());
            UpdateVisual();
        }

        public bool AllowMove()
        {
            return true;
        }

        /// <summary>
        /// The hit area is a square that reaches size pixels from the centre on each side, 24 by
        /// 24, twice the ellipse diameter. Example: with the centre at (50,50), (61,40) is a hit
        /// but (63,50) is not. A shape whose IsHitTestVisible is off is never hit.
        /// </summary>
        public override IGraphFigure HitTest(Point point)
        {
            if (Shape != null && !Shape.IsHitTestVisible)
            {
                return null;
            }
            var offset = size;
            if (point.X >= Coordinates.X - offset && point.X <= Coordinates.X + offset
                && point.Y >= Coordinates.Y - offset && point.Y <= Coordinates.Y + offset)
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        public Point Coordinates { get; set; }

        public double X
        {
            get => Coordinates.X;
            set
            {
                // MoveTo stores the same position again and recalculates the dependents;
                // RecalculateAllDependents then makes a second pass over them.
                Coordinates = Coordinates.SetX(value);
                MoveTo(new Point(value, Y));
                this.RecalculateAllDependents();
            }
        }

        public double Y
        {
            get => Coordinates.Y;
            set
            {
                Coordinates = Coordinates.SetY(value);
                MoveTo(new Point(X, value));
                this.RecalculateAllDependents();
            }
        }

        /// <summary>
        /// Only the fill depends on selection. CenterAt then places the ellipse on Coordinates, so
        /// this must run after any change of coordinates for the change to show.
        /// </summary>
        public override void UpdateVisual()
        {
            if (IsSelected)
            {
                Shape.Stroke = System.Windows.Media.Brushes.Black;
                Shape.Fill = System.Windows.Media.Brushes.Red;
            }
            else
            {
                Shape.Stroke = System.Windows.Media.Brushes.Black;
                Shape.Fill = System.Windows.Media.Brushes.Yellow;
            }
            Shape.CenterAt(Coordinates);
        }
    }
}
