/*
 * Draws a straight arrow from the coordinates of its first GraphPoint dependency to those of its
 * second, with a filled triangular head at the second point. CreateShape builds a Path whose
 * geometry holds a closed triangle figure and a line, all placed at the origin. UpdateVisual later
 * moves those parts into place, finding them by their positions in the geometry, so the two
 * methods must keep the same layout. HitTest reports a hit for points near the shaft.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using NewGraphViewer.Graph;
using NewGraphViewer.Graph.Annotation;

#nullable enable

namespace GraphViewer.Graph.Annotation
{
    /// <summary>
    /// This represents a linear path between 2 points
    /// </summary>
    public class GraphArrow : AbstractGraphFigure<Path>
    {
        protected override Path CreateShape()
        {
            // Two segments after the figure's start point give the three corners of the head; the
            // figure is closed, so the third side is drawn implicitly.
            PathSegmentCollection arrow_left_right_segments = new PathSegmentCollection();
            arrow_left_right_segments.Add(new LineSegment(new Point(), true));
            arrow_left_right_segments.Add(new LineSegment(new Point(), true));

            PathFigure arrow_left_right_figure = new PathFigure(new Point(), arrow_left_right_segments, true);

            PathGeometry arrow_left_right = new PathGeometry(new PathFigureCollection { arrow_left_right_figure });

            LineGeometry line = new LineGeometry(new Point(), new Point());

            GeometryGroup geom = new GeometryGroup();
            GeometryCollection collection = new GeometryCollection();
            collection.Add(arrow_left_right);
            // Order matters: UpdateVisual reads child 0 as the head and child 1 as the shaft.
            collection.Add(line);

            geom.Children = collection;

            return new Path { Stroke = Brushes.Black, Fill = Brushes.Yellow, Data = geom };
        }

        public override IGraphFigure? HitTest(Point point)
        {
            // A cheap test on the segment's bounding rectangle, passed through Inflate(2), runs
            // first. Only points inside it get the distance check, where a distance under 4 to the
            // point MoreMath.GetProjectionPoint gives on the line counts as a hit.
            PointPair line = new PointPair(this.P1,this.P2);
            PointPair box = line.GetBoundingRect().Inflate(2);

            // contains
            if (box.Contains(point))
            {
                Point projection = MoreMath.GetProjectionPoint(point, line);

                // if still too close
                if (point.Distance(projection) < 4)
                {
                    return this;
                }
            }

            return null;
        }

        public Point P1
        {
            get
            {
                // Requires Dependencies to hold at least two items, with GraphPoint first and
                // second; otherwise this read throws.
                return (this.Dependencies!.ElementAt(0) as GraphPoint)!.Coordinates;
            }
            private set
            {
            }
        }

        public Point P2
        {
            get
            {
                return (this.Dependencies!.ElementAt(1) as GraphPoint)!.Coordinates;
            }
            private set
            {
            }
        }

        public override void UpdateVisual()
        {
                        // re-evaluate values
            {
                if (this.Drawing == null)
                {
                    // don't bother trying to update visuals, we haven't
                    // set up yet sooo, doesn't matter
                    return;
                }

                // Length is clamped above zero so the divisions below stay finite when P1 and P2
                // coincide.
                double lLength = Math.Max(this.P1.Distance(this.P2), double.Epsilon);
                double lArrowLength = 12;
                double lArrowWidth = 12.0 / 36;

                // The head's base sits 12 units back from P2 along the line toward P1. Example: P1
                // = (0,0) and P2 = (100,0) give length 100 and base (88,0).
                Point lBasePoint = new Point(
                                        this.P2.X + (this.P1.X - this.P2.X) * lArrowLength / lLength,
                                        this.P2.Y + (this.P1.Y - this.P2.Y) * lArrowLength / lLength);

                // The vector from the tip to the base, turned a quarter turn either way and scaled
                // by 12/36, gives the two back corners. In the example, left = (88,-4) and right =
                // (88,4), so the head is 8 units wide.
                Point lLeftPoint = new Point(
                                        lBasePoint.X + (this.P2.Y - lBasePoint.Y) * lArrowWidth,
                                        lBasePoint.Y + (lBasePoint.X - this.P2.X) * lArrowWidth);

                Point lRightPoint = new Point(
                                        lBasePoint.X + (lBasePoint.Y - this.P2.Y) * lArrowWidth,
                                        lBasePoint.Y + (this.P2.X - lBasePoint.X) * lArrowWidth);

                // Selection only changes colours here, so it shows after the next UpdateVisual
                // call.
                if (this.IsSelected)
                {
                    this.Shape.Stroke = Brushes.Red;
                    this.Shape.Fill = Brushes.Red;
                }
                else
                {
                    this.Shape.Stroke = Brushes.Black;
                    this.Shape.Fill = Brushes.Yellow;
                }

                GeometryGroup lGeoGroup = (this.Shape.Data as GeometryGroup)!;

                PathGeometry pathGeoShape = (lGeoGroup.Children[0] as PathGeometry)!;
                LineGeometry lineGeoShape = (lGeoGroup.Children[1] as LineGeometry)!;

                // The shaft runs from the head's base rather than from P2, so it does not cross
                // the filled triangle.
                lineGeoShape.StartPoint = lBasePoint;
                lineGeoShape.EndPoint = this.P1;

                PathFigure pathFig = pathGeoShape.Figures[0];
                pathFig.StartPoint = this.P2;

                PathSegmentCollection pathSegs = pathFig.Segments;
                LineSegment lineSeg0 = (pathSegs[0] as LineSegment)!;
                LineSegment lineSeg1 = (pathSegs[1] as LineSegment)!;

                lineSeg0.Point = lLeftPoint;
                lineSeg1.Point = lRightPoint;
            }
        }
    }
}
