/*
 * Samples a sphere of the given diameter as a grid of points at the centres of VDivisions polar
 * bands and HDivisions azimuth bands, each with a normal of unit length. A nozzle can hit a point
 * only if two tests both pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    class SphericalVessel : Vessel
    {
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            // The first test needs a positive product of the pixel-to-nozzle offset and the pixel
            // position; the second compares a CosTheta value with Nozzle.CosAlpha. Failing either
            // test returns false.
            if(!(((testNozzle.Position - pixel.Position)*pixel.Position) > 0))
            {
                return false;
            }
            if(!(testNozzle.Position.CosTheta(testNozzle.Position - pixel.Position) > Nozzle.CosAlpha))
            {
                return false;
            }
            return true; 
        }

        protected override void SetGeometry()
        {
            // The constructor receives a diameter, so the radius is half of it.
            double Radius = dimensions[0]/2;
            pixels = new List<List<CoordinatePixel>>();

            for(int i=0;i<VDivisions;i++)
            {
                // These are band centres: VDivisions 2 gives theta π/4 and 3π/4. Phi below moves
                // in steps of 2π/HDivisions, so HDivisions 4 gives π/4, 3π/4, 5π/4 and 7π/4.
                double theta = ((2*i + 1)*Math.PI) / (2*VDivisions);
                var row = new List<CoordinatePixel>();

                for (int j = 0; j < HDivisions; j++)
                {
                    double phi = ((2 * j + 1) * Math.PI) / (HDivisions);
                    var p = c3.SphericalPolar(Radius, theta, phi);
                    var n = p / p.Length;
                    var pix = new CoordinatePixel(p, n);

                    row.Add(pix);
                }
                pixels.Add(row);                
            }

        }

        public SphericalVessel(double diameter, Size textureDimensions) 
            : base(new double[] { diameter}, textureDimensions)
        {

        }
    }
}
