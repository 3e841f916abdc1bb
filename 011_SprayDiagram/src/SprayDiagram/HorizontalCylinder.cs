using System.Windows;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    // The vertical cylinder turned to lie along the y axis, with its texture transposed:
    // down the image round the circumference (from +x towards +z), across it along the axis.
    class HorizontalCylinder : VerticalCylinder
    {
        public HorizontalCylinder(double radius, double length, int thetaDivisions, int zDivisions, SprayBitmap bitmap)
            : base(radius, length, thetaDivisions, zDivisions, bitmap)
        {
            Content.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), 90));
        }
        protected override Geometry3D CreateMesh()
        {
            MeshGeometry3D mesh = ((MeshGeometry3D)base.CreateMesh()).Clone();
            for (int i = 0; i < mesh.TextureCoordinates.Count; i++)
                mesh.TextureCoordinates[i] = new Point(mesh.TextureCoordinates[i].Y, mesh.TextureCoordinates[i].X);
            mesh.Freeze();

            return mesh;
        }
    }
}
