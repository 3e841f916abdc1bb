/*
 * Builds a sphere mesh as a latitude-longitude grid: VDivisions bands of polar angle by HDivisions
 * steps of azimuth, with two triangles per grid cell. Texture coordinates wrap the bitmap's width
 * once around in azimuth and run its height from pole to pole. Both constructors clear
 * BackMaterial, so faces seen from behind are not drawn.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    class Sphere : SceneObject
    {
        public Sphere(double radius, int thetaDivisions, int phiDivisions, Color color) 
            : base(new double[] { radius }, thetaDivisions, phiDivisions, color)
        {
            (Content as GeometryModel3D).BackMaterial = null;
        }

        public Sphere(double radius, int thetaDivisions, int phiDivisions, SprayBitmap bitmap)
            :base(new double[] {radius}, thetaDivisions, phiDivisions, bitmap)
        {
            (Content as GeometryModel3D).BackMaterial = null;
        }
        protected override Geometry3D CreateMesh()
        {
            double radius = dimensions[0];

            MeshGeometry3D mesh = new MeshGeometry3D();
            double dThetaRads = Math.PI / VDivisions;
            double dPhiRads = 2 * Math.PI / HDivisions;
            for(int z = 0; z <= VDivisions; z++)
            {
                //Polar angle theta goes from 0 (north pole, 0,0,radius) to PI (south pole, 0,0,-radius)
                double theta = z * dThetaRads;

                // The loop runs to HDivisions inclusive, so the last column repeats phi = 0 as phi
                // = 2π. These duplicate vertices let u reach 1 at the seam instead of jumping back
                // to 0.
                for(int i = 0; i <= HDivisions; i++)
                {
                    //Azimuthal angle phi goes from 0 to 2PI
                    double phi = i * dPhiRads;
                    Point3D point = c3.SphericalPolar(radius, theta, phi).ToPoint3D();

                    mesh.Positions.Add(point);
                    // The normal reuses the vertex position as a vector.
                    mesh.Normals.Add(new Vector3D(point.X, point.Y, point.Z));
                    // u = phi/2π and v = theta/π, so the bitmap's top edge maps to theta 0 and its
                    // left edge to phi 0.
                    mesh.TextureCoordinates.Add(new Point((phi / (2*Math.PI)), (theta / Math.PI)));
                }
            }

            for(int z = 0; z < VDivisions; z++)
            {
                for(int i = 0; i < HDivisions; i++)
                {
                    //formulate 2 triangles per rectangular face
                    int col1 = i;
                    int col2 = i + 1;
                    // Each grid row holds HDivisions + 1 vertices, so vertex (z, i) is at index
                    // z·(HDivisions + 1) + i. With HDivisions 4, the cell at z 1, i 2 uses
                    // vertices 7, 8, 12 and 13.
                    int row1 = z * (HDivisions + 1); 
                    int row2 = (z + 1) * (HDivisions + 1);

                    mesh.TriangleIndices.Add(col1 + row1);
                    mesh.TriangleIndices.Add(col2 + row1);
                    mesh.TriangleIndices.Add(col1 + row2);

                    mesh.TriangleIndices.Add(col2 + row1);
                    mesh.TriangleIndices.Add(col2 + row2);
                    mesh.TriangleIndices.Add(col1 + row2);
                }
            }
            // Freeze the mesh.
            mesh.Freeze();

            return mesh;
        }
    }
}
