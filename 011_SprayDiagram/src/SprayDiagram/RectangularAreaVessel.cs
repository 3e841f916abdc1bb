/*
 * Samples a flat rectangular area as a grid of points on the plane z = -height/2, each facing +z.
 * It decides for each point whether a nozzle can reach it, using the angle between that normal and
 * the direction to the nozzle.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    class RectangularAreaVessel : Vessel
    {
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            // A point can be hit only when the CosTheta value for the pixel normal and the
            // pixel-to-nozzle offset is strictly greater than Nozzle.CosAlpha; equality fails.
            if(!(pixel.Normal.CosTheta(testNozzle.Position - pixel.Position) > Nozzle.CosAlpha))
            {
                return false;
            }
            return true;
        }
        protected override void SetGeometry()
        {
            double l = dimensions[0];
            double w = dimensions[1];
            double h = dimensions[2];

            pixels = new List<List<CoordinatePixel>>();
            for (int i=0; i<VDivisions; i++)
            {
                // Points sit at cell centres, not edges: with VDivisions 4 and width 2, y takes
                // -0.75, -0.25, 0.25 and 0.75, and x in the inner loop follows the same rule over
                // the length.
                double y = 0.5 * w * (2 * i + 1 - VDivisions) / VDivisions;
                var row = new List<CoordinatePixel>();
                
                for (int j = 0; j<HDivisions; j++)
                {
                    double x = 0.5 * l * (2 * j + 1 - HDivisions) / HDivisions;
                    var pos = new c3(x, y, -0.5 * h);
                    var norm = new c3(0.0, 0.0, 1.0);
                    row.Add(new CoordinatePixel(pos, norm));
                }
                pixels.Add(row);
            }
        }

        public RectangularAreaVessel(double length, double width, double height, Size textureDimensions)
            : base(new double[] { length, width, height }, textureDimensions)
        {

        }


    }
}
