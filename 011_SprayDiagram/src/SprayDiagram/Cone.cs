/*
 * Builds a frozen WPF mesh for a spray cone. The mesh is a fan of HDivisions triangles from the
 * apex to a circle at distance length along the axis towards the target. The constructor packs all
 * eight inputs into the base class's dimensions, and CreateMesh reads them back by index.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    // Cone with its apex at a point, opening towards a target point with the given full angle.
    class Cone : SceneObject
    {
        public Cone(double length, double angle, Vector3D apex, Vector3D axisTarget, Color color)
            : base(new double[] { length, angle, apex.X, apex.Y, apex.Z, axisTarget.X, axisTarget.Y, axisTarget.Z }, 1, 32, color)
        {

        }
        protected override Geometry3D CreateMesh()
        {
            double length = dimensions[0];
            // Example: length 2 and a full angle of π/2 give a radius of 2 × tan(π/4) = 2.
            double radius = length * Math.Tan(0.5 * dimensions[1]);
            Vector3D apex = new Vector3D(dimensions[2], dimensions[3], dimensions[4]);
            Vector3D axis = new Vector3D(dimensions[5], dimensions[6], dimensions[7]) - apex;
            axis.Normalize();

            // Two unit vectors across the axis.
            Vector3D u = Vector3D.CrossProduct(axis, Math.Abs(axis.Z) < 0.9 ? new Vector3D(0, 0, 1) : new Vector3D(1, 0, 0));
            u.Normalize();
            Vector3D v = Vector3D.CrossProduct(axis, u);

            MeshGeometry3D mesh = new MeshGeometry3D();
            mesh.Positions.Add((Point3D)apex);
            // i runs up to HDivisions inclusive, so the first rim point is repeated and the last
            // triangle closes the ring.
            for (int i = 0; i <= HDivisions; i++)
            {
                double phi = 2 * Math.PI * i / HDivisions;
                mesh.Positions.Add((Point3D)(apex + length * axis + radius * (Math.Cos(phi) * u + Math.Sin(phi) * v)));
                if (i > 0)
                {
                    mesh.TriangleIndices.Add(0);
                    mesh.TriangleIndices.Add(i + 1);
                    mesh.TriangleIndices.Add(i);
                }
            }
            mesh.Freeze();

            return mesh;
        }
    }
}
