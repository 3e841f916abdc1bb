/*
 * A figure collection that ties each added figure to the owning drawing's canvas and finds the
 * topmost figure under a point. Drawing must be set before figures are added or removed, because
 * the add and remove hooks read Drawing.Canvas.
 */
using GraphViewer.Graph.Annotation;
using System;
using System.Linq;

namespace NewGraphViewer.Graph
{
    public class GraphFigureList : CollectionWithEvents<IGraphFigure> 
    {
        private GraphDrawing drawing;

        public GraphDrawing Drawing
        {
            get => drawing;
            set => drawing = value;
        }

        /// <summary>
        /// Figures that already have a Drawing keep it; only those with none get this list's
        /// Drawing.
        /// </summary>
        public void Add(params IGraphFigure[] figures)
        {
            foreach (var figure in figures)
            {
                if (figure.Drawing == null)
                {
                    figure.Drawing = Drawing;
                }
                base.Add(figure);
            }
        }

        public IGraphFigure HitTest(System.Windows.Point point)
        {
            return HitTest(point, figure => figure.Visible);
        }

        // Returns the topmost figure at the point among those passing the filter.
        // Nested figure lists are always tested, so that points belonging to them can be selected.
        public virtual IGraphFigure HitTest(System.Windows.Point point, Predicate<IGraphFigure> filter)
        {
            IGraphFigure foundFigure = null;
            foreach (var figure in this.Where(f => f is GraphFigureList || filter(f)))
            {
                var hit = figure is GraphFigureList list ? list.HitTest(point, filter) : figure.HitTest(point);
                if (hit != null)
                {
                    // Using <= lets a later figure win a ZIndex tie: when two hits both have 100,
                    // the one enumerated last is returned.
                    if (foundFigure == null || foundFigure.ZIndex <= hit.ZIndex)
                    {
                        foundFigure = hit;
                    }
                }
            }
            return foundFigure;
        }

        /// <summary>
        /// These overrides do not call the base methods, so the ItemAdded and ItemRemoved events
        /// are not raised for this list.
        /// </summary>
        protected override void OnItemAdded(IGraphFigure item)
        {
            item.OnAddingToCanvas(Drawing.Canvas);
        }

        protected override void OnItemRemoved(IGraphFigure item)
        {
            item.OnRemovingFromCanvas(Drawing.Canvas);
        }
    }
}
