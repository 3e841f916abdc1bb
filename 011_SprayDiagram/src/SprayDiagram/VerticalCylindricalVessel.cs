using System;
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    class VerticalCylindricalVessel : Vessel
    {
        /// <summary>
        /// A wall pixel can be hit only if it passes the plan-view facing test and lies within the
        /// nozzle's cone of Nozzle.CosAlpha.
        /// </summary>
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            // Only consider nozzles that project onto this pixel.
            c3 pixelPosition = pixel.Position;
            c3 nozzlePosition = testNozzle.Position;
            // Note that the cosTheta calculation doesn't know about z.
            // Also, our test on the scalar product must be done in 2 dimensions.
            pixelPosition.z = nozzlePosition.z = 0;
            // The facing test uses plan positions only, so both heights are zeroed first;
            // nozzlePosition keeps z = 0 afterwards.
            if (!((nozzlePosition - pixelPosition) * pixelPosition > 0.0))
                return false;
            // Now restore z and test angle.
            pixelPosition.z = pixel.Position.z - testNozzle.Position.z;
            // pixelPosition now holds the pixel's height relative to the nozzle, so the difference
            // is the 3D offset from pixel to nozzle.
            if (!(nozzlePosition.CosTheta(nozzlePosition - pixelPosition) > Nozzle.CosAlpha))
                return false;
            return true;
        }

        protected override void SetGeometry()
        {
            // dimensions[0] is the diameter, dimensions[1] the height, as the constructor passes
            // them.
            double radius = 0.5 * dimensions[0];
            double height = dimensions[1];

            // This is a polar geometry, using actual angle, not cos(angle) or any other function.
            pixels = new List<List<CoordinatePixel>>();

            // Rows run top to bottom at cell centres, e.g. VDivisions = 4, height 2 gives z =
            // 0.75, 0.25, -0.25, -0.75.
            for (int i = VDivisions-1; i >= 0; i--)
            {
                double z = 0.5 * height * (2 * i + 1 - VDivisions) / VDivisions;
                List<CoordinatePixel> row = new List<CoordinatePixel>();
                for (int j = 0; j < HDivisions; j++)
                {
                    // Steps of 2π/HDivisions starting half a step in, e.g. HDivisions = 4 gives
                    // π/4, 3π/4, 5π/4, 7π/4.
                    double theta = Math.PI * (2 * j + 1) / HDivisions;
                    c3 pixelPosition = c3.CylindricalPolar(radius, theta, z);
                    c3 outwardNormal = c3.CylindricalPolar(1, theta, 0);
                    row.Add(new CoordinatePixel(pixelPosition, outwardNormal));
                }
                pixels.Add(row);
            }
        }

        public VerticalCylindricalVessel(double diameter, double height, Size textureDimensions)
            : base(new double[] { diameter, height }, textureDimensions)
        {
        }
    }
}
