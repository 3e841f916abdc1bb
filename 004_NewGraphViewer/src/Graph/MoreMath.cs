using System;
using System.Windows;

namespace NewGraphViewer.Graph
{
    public static class MoreMath
    {
        public const double PI = Math.PI;

        /// <summary>
        /// The foot of the perpendicular from the point to the line through the pair's two points.
        /// </summary>
        public static Point GetProjectionPoint(Point point, PointPair line)
        {
            Vector direction = line.P2 - line.P1;
            double lengthSquared = direction.LengthSquared;
            if (lengthSquared == 0)
            {
                return line.P1;
            }
            double t = Vector.Multiply(point - line.P1, direction) / lengthSquared;
            return line.P1 + t * direction;
        }
    }

    /// <summary>
    /// Two points: the ends of a line, or the corners of a box.
    /// </summary>
    public class PointPair
    {
        public PointPair(Point p1, Point p2)
        {
            P1 = p1;
            P2 = p2;
        }

        public Point P1 { get; private set; }

        public Point P2 { get; private set; }

        /// <summary>
        /// The box around both points: top-left corner first, bottom-right corner second.
        /// </summary>
        public PointPair GetBoundingRect()
        {
            return new PointPair(new Point(Math.Min(P1.X, P2.X), Math.Min(P1.Y, P2.Y)),
                                 new Point(Math.Max(P1.X, P2.X), Math.Max(P1.Y, P2.Y)));
        }

        /// <summary>
        /// The box grown by the margin on every side.
        /// </summary>
        public PointPair Inflate(double margin)
        {
            return new PointPair(new Point(P1.X - margin, P1.Y - margin), new Point(P2.X + margin, P2.Y + margin));
        }

        /// <summary>
        /// Whether the point lies in the box, its edges included.
        /// </summary>
        public bool Contains(Point point)
        {
            return point.X >= P1.X && point.X <= P2.X && point.Y >= P1.Y && point.Y <= P2.Y;
        }
    }
}
