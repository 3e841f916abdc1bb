using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NewGraphViewer.Graph;

namespace GraphViewer.Graph.Annotation
{
    /// <summary>
    /// Figures form a dependency graph. Each figure lists the figures it reads in Dependencies, and
    /// each of those holds it in Dependents so that changes can be passed on. Dependents must
    /// accept Add, because registration writes into it.
    /// </summary>
    public interface IGraphFigure
    {
        /// <summary>
        ///  Stores the information about the drawing upon which this figure has been drawn.
        /// </summary>
        /// <value>The drawing.</value>
        GraphDrawing Drawing { get; set; }


        /// <summary>
        /// Raised when this figure receives the focus.
        /// </summary>
        event EventHandler GotFocus;

        /// <summary>
        /// Creates the graphical figure to be drawn.
        /// </summary>
        void CreateFigure();

        /// <summary>
        /// The figures this figure depends on.
        /// </summary>
        /// <value>The dependencies.</value>
        IEnumerable<IGraphFigure> Dependencies { get; set; }

        /// <summary>
        /// The figures to be notified of changes in this figure.
        /// </summary>
        /// <value>The dependents.</value>
        IList<IGraphFigure> Dependents { get; }

        /// <summary>
        /// Gets or sets a value indicating this figure's Z index.
        /// </summary>
        /// <value>The Z index.</value>
        int ZIndex { get; set; }
        /// <summary>
        /// Hook for when the figure's visuals are placed on newContainer.
        /// </summary>
        void OnAddingToCanvas(Canvas newContainer);
        /// <summary>
        /// Counterpart hook for when the figure leaves leavingContainer.
        /// </summary>
        void OnRemovingFromCanvas(Canvas leavingContainer);

        /// <summary>
        /// If the figure is dependent in any way on the values in another figure then this
        /// method recalculates any values based on the dependent figure.
        /// </summary>
        void Recalculate();

        /// <summary>
        /// Updates visual object to reflect the calculted information.
        /// </summary>
        void UpdateVisual();

        /// <summary>
        /// Performs a hit test over canvas
        /// </summary>
        /// <param name="point">The mouse position.</param>
        /// <returns>
        /// The first figure intersected by the mouse position
        /// </returns>
        IGraphFigure HitTest(Point point);

        /// <summary>
        /// Gets or sets a value indicating whether this figure is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this figure is visible.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Returns the type of this figure.
        /// </summary>
        /// <returns></returns>
        Type type();
    }
}
