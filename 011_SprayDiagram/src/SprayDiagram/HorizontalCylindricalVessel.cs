/*
 * Lays sample pixels over a horizontal cylinder centred on the origin and tests whether a nozzle
 * can reach a pixel. Model reads these pixels and calls CanHit for each nozzle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    // Cylinder lying along the y axis: rows go round the circumference from +x towards +z, columns along the axis.
    class HorizontalCylindricalVessel : Vessel
    {
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            // As for the vertical cylinder, with y in place of z.
            c3 pixelPosition = pixel.Position;
            c3 nozzlePosition = testNozzle.Position;
            // With both points projected onto the xz plane, the pixel passes only if the nozzle
            // lies on the outer side of the pixel's tangent plane.
            pixelPosition.y = nozzlePosition.y = 0;
            if (!((nozzlePosition - pixelPosition) * pixelPosition > 0.0))
                return false;
            // The pixel is put at its axial offset from the nozzle, so the angle is measured
            // between the nozzle's radial direction and the line from pixel to nozzle. The pixel
            // must therefore fall inside a cone of half angle alpha aimed from the nozzle at the
            // axis.
            pixelPosition.y = pixel.Position.y - testNozzle.Position.y;
            if (!(nozzlePosition.CosTheta(nozzlePosition - pixelPosition) > Nozzle.CosAlpha))
                return false;
            return true;
        }

        protected override void SetGeometry()
        {
            double radius = 0.5 * dimensions[0];
            double length = dimensions[1];

            pixels = new List<List<CoordinatePixel>>();
            for (int i = 0; i < VDivisions; i++)
            {
                // Cell centres: with 4 rows, theta is π/4, 3π/4, 5π/4 and 7π/4.
                double theta = Math.PI * (2 * i + 1) / VDivisions;
                List<CoordinatePixel> row = new List<CoordinatePixel>();
                for (int j = 0; j < HDivisions; j++)
                {
                    // With 4 columns and length 8, y is -3, -1, 1 and 3.
                    double y = 0.5 * length * (2 * j + 1 - HDivisions) / HDivisions;
                    c3 outwardNormal = new c3(Math.Cos(theta), 0, Math.Sin(theta));
                    row.Add(new CoordinatePixel(new c3(radius * outwardNormal.x, y, radius * outwardNormal.z), outwardNormal));
                }
                pixels.Add(row);
            }
        }

        public HorizontalCylindricalVessel(double diameter, double length, Size textureDimensions)
            : base(new double[] { diameter, length }, textureDimensions)
        {
        }
    }
}
