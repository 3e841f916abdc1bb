using System.Windows;
using System.Windows.Controls;


namespace GraphViewer.Graph.Annotation
{
    /// <summary>
    /// For figures that can be repositioned inside their parent; AllowMove reports whether a move
    /// is currently permitted.
    /// </summary>
    public interface IGraphMovable
    {
        /// <summary>
        /// Moves to position, relative to its parent container.
        /// </summary>
        void MoveTo(Point position);

        bool AllowMove();

        /// <summary>
        /// Position of this element relative to it's parent.
        /// </summary>
        /// <value>The coordinates.</value>
        Point Coordinates { get; }
    }
}
