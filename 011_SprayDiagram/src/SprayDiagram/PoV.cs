using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    // Point of view: turns (left button drag) and zooms (right button drag) the camera by the mouse on the event source.
    class PoV
    {
        private FrameworkElement eventSource;
        private Point previousPosition;
        private Transform3DGroup transform = new Transform3DGroup();
        private ScaleTransform3D scale = new ScaleTransform3D();
        private AxisAngleRotation3D rotation = new AxisAngleRotation3D();

        public PoV()
        {
            transform.Children.Add(scale);
            transform.Children.Add(new RotateTransform3D(rotation));
        }

        public Transform3D Transform
        {
            get { return transform; }
        }

        public FrameworkElement EventSource
        {
            get { return eventSource; }
            set
            {
                if (eventSource != null)
                {
                    eventSource.MouseDown -= OnMouseDown;
                    eventSource.MouseUp -= OnMouseUp;
                    eventSource.MouseMove -= OnMouseMove;
                }
                eventSource = value;
                eventSource.MouseDown += OnMouseDown;
                eventSource.MouseUp += OnMouseUp;
                eventSource.MouseMove += OnMouseMove;
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            Mouse.Capture(eventSource, CaptureMode.Element);
            previousPosition = e.GetPosition(eventSource);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            Mouse.Capture(null);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(eventSource);
            if (e.LeftButton == MouseButtonState.Pressed)
                Turn(previousPosition, position);
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                double factor = Math.Exp((position.Y - previousPosition.Y) / 100);
                scale.ScaleX *= factor;
                scale.ScaleY *= factor;
                scale.ScaleZ *= factor;
            }
            previousPosition = position;
        }

        // Turns by the arc between the two points projected onto a ball filling the event source.
        private void Turn(Point from, Point to)
        {
            Vector3D a = OnBall(from);
            Vector3D b = OnBall(to);
            Vector3D axis = Vector3D.CrossProduct(a, b);
            if (axis.Length < 1e-9)
                return;
            double angle = Vector3D.AngleBetween(a, b);
            Quaternion turned = new Quaternion(rotation.Axis, rotation.Angle) * new Quaternion(axis, -angle);
            rotation.Axis = turned.Axis;
            rotation.Angle = turned.Angle;
        }

        // Screen right, up and out of the screen are y, z and x for the window's camera, which looks down -x with z up.
        private Vector3D OnBall(Point point)
        {
            double x = 2 * point.X / eventSource.ActualWidth - 1;
            double y = 1 - 2 * point.Y / eventSource.ActualHeight;
            double z2 = 1 - x * x - y * y;
            return new Vector3D(z2 > 0 ? Math.Sqrt(z2) : 0, x, y);
        }
    }
}
