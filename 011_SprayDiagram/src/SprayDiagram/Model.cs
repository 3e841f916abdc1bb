using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SprayDiagram
{
    class Model
    {
        // NFPA 15 density for the exposure protection of vessels, 10.2 (L/min)/m2, in m3/s per m2.
        public static FlowDensity NFPA = new FlowDensity(10.2e-3 / 60);

        public event ProgressEventHandler CalculationProgressed;

        public SprayBitmap SprayPattern;

        public Vessel Vessel;

        // Mean distance from a nozzle to the surface it hits.
        public double ConeCoverLength;

        // Computes the flow density over the vessel for the nozzles of the XML file and colours the pattern:
        // the warning colour below the critical density if showWarning, else the flow colour, deeper as the density rises.
        // Progress is reported from iterationsComplete up to 100.
        public void CreateSprayPattern(bool showWarning, int iterationsComplete, double criticalFlowDensity, Color flowColour, Color warningColour)
        {
            XMLFile file = XMLFile.Instance;
            double[] dims = file.VesselDimensions;
            Size size = Settings.GetSettings.Resolution;
            switch (file.VesselType)
            {
                case VesselTypeEnum.Type.SPHERE:
                    Vessel = new SphericalVessel(dims[0], size);
                    break;
                case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                    Vessel = new VerticalCylindricalVessel(dims[1], dims[0], size);
                    break;
                case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                    Vessel = new HorizontalCylindricalVessel(dims[1], dims[0], size);
                    break;
                case VesselTypeEnum.Type.RECTANGULAR_AREA:
                    Vessel = new RectangularAreaVessel(dims[0], dims[1], dims[2], size);
                    break;
            }

            // The flow of a nozzle is spread evenly over the solid angle of its cone; a pixel at distance d
            // receives it per unit area in proportion to the cosine of the angle of incidence over d squared.
            double flowPerSteradian = Nozzle.FlowPerNozzle / (2 * Math.PI * (1 - Nozzle.CosAlpha));
            double maxDensity = 0, totalDistance = 0;
            int hits = 0, start = iterationsComplete;
            int rows = Vessel.pixels.Count;
            for (int i = 0; i < rows; i++)
            {
                foreach (CoordinatePixel pixel in Vessel.pixels[i])
                {
                    pixel.FlowDensity = 0;
                    foreach (Nozzle nozzle in file.NozzleList)
                    {
                        if (!Vessel.CanHit(pixel, nozzle))
                            continue;
                        c3 toNozzle = nozzle.Position - pixel.Position;
                        double distance = toNozzle.Length;
                        pixel.FlowDensity += flowPerSteradian * pixel.Normal.CosTheta(toNozzle) / (distance * distance);
                        totalDistance += distance;
                        hits++;
                    }
                    maxDensity = Math.Max(maxDensity, pixel.FlowDensity);
                }

                int done = start + (100 - start) * (i + 1) / rows;
                while (iterationsComplete < done)
                {
                    iterationsComplete++;
                    if (CalculationProgressed != null)
                        CalculationProgressed(this, new CalculationEventArgs(iterationsComplete / 100.0));
                }
            }
            ConeCoverLength = hits > 0 ? totalDistance / hits : 0;

            SprayPattern = new SprayBitmap(size, ImageFormat.Png);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < Vessel.pixels[i].Count; j++)
                {
                    double density = Vessel.pixels[i][j].FlowDensity;
                    double depth = maxDensity > 0 ? density / maxDensity : 0;
                    Color colour = Color.FromArgb(Blend(flowColour.R, depth), Blend(flowColour.G, depth), Blend(flowColour.B, depth));
                    SprayPattern.Image.SetPixel(j, i, showWarning && density < criticalFlowDensity ? warningColour : colour);
                }
            }
        }

        // From white at depth 0 to the channel's value at depth 1.
        static int Blend(byte channel, double depth)
        {
            return (int)Math.Round(255 + (channel - 255) * depth);
        }
    }
}
