/*
 * Builds an open vertical cylinder mesh with no end caps. It is a grid of HDivisions + 1 vertices
 * around by VDivisions + 1 rows up, with two triangles per cell. The bitmap's width wraps once
 * around and its top lies at the top of the cylinder. The base constructor receives zDivisions as
 * VDivisions and thetaDivisions as HDivisions.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    class VerticalCylinder : SceneObject
    {
        public VerticalCylinder(double radius, double height, int thetaDivisions, int zDivisions, Color color) 
            : base(new double[] { radius, height }, zDivisions, thetaDivisions, color)
        {

        }

        public VerticalCylinder(double radius, double height, int thetaDivisions, int zDivisions, SprayBitmap bitmap)
            : base(new double[] { radius, height }, zDivisions, thetaDivisions, bitmap)
        {

        }
        protected override Geometry3D CreateMesh()
        {
            double radius = dimensions[0];
            double height = dimensions[1];
            MeshGeometry3D mesh = new MeshGeometry3D();
            double dThetaRads = 2 * Math.PI / HDivisions;
            double dZ = height / VDivisions;

            // Rows are emitted from the top down, so mesh row 0 is at z = height, where texture v
            // = 1 - z/height is 0, matching the image's top row.
            for(int j = VDivisions; j >= 0; j--)
            {
                for(int i = 0; i <= HDivisions; i++)
                {
                    //Azimuthal angle phi goes from 0 to 2PI
                    double phi = i * dThetaRads;
                    double z = j * dZ;

                    // The half-height shift makes the rows run from height/2 down to -height/2;
                    // height 2 gives 1 to -1.
                    Point3D point = c3.CylindricalPolar(radius, phi, z - 0.5*height).ToPoint3D(); 

                    mesh.Positions.Add(point);
                    // Normals are horizontal, taking only the x and y of each vertex.
                    mesh.Normals.Add(new Vector3D(point.X, point.Y, 0));
                    mesh.TextureCoordinates.Add(new Point((phi / (2 * Math.PI)), 1.0 - (z / height)));
                }
            }

            for (int j = 0; j < VDivisions; j++)
            {
                for (int i = 0; i < HDivisions; i++)
                {
                    //formulate 2 triangles per rectangular face
                    int col1 = i;
                    int col2 = i + 1;
                    int row1 = j * (HDivisions + 1);
                    int row2 = (j + 1) * (HDivisions + 1);

                    // With HDivisions 3 the row stride is 4, so the first cell uses vertices 0, 4,
                    // 1 and 1, 4, 5.
                    mesh.TriangleIndices.Add(col1 + row1);
                    mesh.TriangleIndices.Add(col1 + row2);
                    mesh.TriangleIndices.Add(col2 + row1);

                    mesh.TriangleIndices.Add(col2 + row1);
                    mesh.TriangleIndices.Add(col1 + row2);
                    mesh.TriangleIndices.Add(col2 + row2);
                }
            }
            // Freeze the mesh.
            mesh.Freeze();

            return mesh;
        }
    }
}
