/*
 * Builds one flat rectangle mesh for a 3D scene. The quad is length by width, centred on the
 * origin in x and y, and placed at z = -height/2 facing +z. Texture coordinates run from 0 to 1
 * across it, so a whole spray bitmap is stretched over the face.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    class RectangularArea : SceneObject
    {
        public RectangularArea(double length, double width, double height, Color color) 
            : base(new double[] { length, width, height }, 1, 1, color) { }

        public RectangularArea(double length, double width, double height, SprayBitmap bitmap)
            : base(new double[] { length, width, height }, 1, 1, bitmap) { }
        protected override Geometry3D CreateMesh()
        {
            // These are half extents, so the quad spans -l..l and -w..w; a length of 4 runs from x
            // = -2 to x = 2.
            double l = 0.5 * dimensions[0];
            double w = 0.5 * dimensions[1];
            double h = 0.5 * dimensions[2];
            MeshGeometry3D mesh = new MeshGeometry3D();
            mesh.Positions.Add(new Point3D(-l, -w, -h));
            mesh.Normals.Add(new Vector3D(0.0, 0.0, 1.0));
            mesh.TextureCoordinates.Add(new Point(0.0, 0.0));
            mesh.Positions.Add(new Point3D(l, -w, -h));
            mesh.Normals.Add(new Vector3D(0.0, 0.0, 1.0));
            mesh.TextureCoordinates.Add(new Point(1.0, 0.0));
            mesh.Positions.Add(new Point3D(l, w, -h));
            mesh.Normals.Add(new Vector3D(0.0, 0.0, 1.0));
            mesh.TextureCoordinates.Add(new Point(1.0, 1.0));
            mesh.Positions.Add(new Point3D(-l, w, -h));
            mesh.Normals.Add(new Vector3D(0.0, 0.0, 1.0));
            mesh.TextureCoordinates.Add(new Point(0.0, 1.0));
            // Triangles 0-1-2 and 2-3-0 wind counter-clockwise when seen from +z, so +z is the
            // front face and receives the front material.
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(0);
            mesh.Freeze();

            return mesh;
        }
    }
}
