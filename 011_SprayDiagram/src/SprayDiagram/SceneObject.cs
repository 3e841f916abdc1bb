/*
 * Base class for 3D scene shapes. Each constructor stores the dimensions and division counts, then
 * asks the subclass for its mesh and wraps it in a material. That material is either one solid
 * colour on both sides, or a spray bitmap on the front with dark grey behind.
 */
using System;
using System.Windows.Media.Media3D;
using System.Windows.Media;

namespace SprayDiagram
{
    abstract class SceneObject : ModelVisual3D
    {
        protected int VDivisions;
        protected int HDivisions;
        protected Double[] dimensions;


        public SceneObject(Double[] dimensions, int VDivisions, int HDivisions, Color color)
        {
            this.dimensions = dimensions;
            this.VDivisions = VDivisions;
            this.HDivisions = HDivisions;

            
            var material = new DiffuseMaterial(new SolidColorBrush(color));
            // CreateMesh runs inside the base constructor, before any subclass constructor body.
            // It may therefore rely only on dimensions, VDivisions and HDivisions, which are
            // assigned just above.
            Geometry3D mesh = this.CreateMesh();
            this.Content = new GeometryModel3D(mesh, material);
            (Content as GeometryModel3D).BackMaterial = material;

        }

        public SceneObject(Double[] dimensions, int VDivisions, int HDivisions, SprayBitmap bitmap)
        {
            this.dimensions = dimensions;
            this.VDivisions = VDivisions;
            this.HDivisions = HDivisions;
            var frontMaterial = new DiffuseMaterial();
            frontMaterial.Brush = new ImageBrush(bitmap.ToBitmapImage());

            DiffuseMaterial backMaterial = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Color.FromRgb(50, 50, 50)));
            Geometry3D mesh = this.CreateMesh();
            this.Content = new GeometryModel3D(mesh, frontMaterial);
            (Content as GeometryModel3D).BackMaterial = backMaterial;
        }

        protected abstract Geometry3D CreateMesh();
    }
}
