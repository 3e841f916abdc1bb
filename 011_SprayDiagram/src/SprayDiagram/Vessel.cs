/*
 * Abstract base for vessel surfaces. Its constructor records the dimensions and the grid counts
 * taken from the texture size, then has the subclass build its pixel grid.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    abstract class Vessel
    {
        protected double[] dimensions;
        protected int VDivisions;
        protected int HDivisions;
        public List<List<CoordinatePixel>> pixels;

        public abstract bool CanHit(CoordinatePixel pixel, Nozzle testNozzle);
        protected abstract void SetGeometry();

        public Vessel(double[] dimensions, Size textureDimensions)
        {
            this.dimensions = dimensions;
            VDivisions = textureDimensions.Height;
            HDivisions = textureDimensions.Width;
            // Called last because overrides read dimensions and both division counts.
            SetGeometry();
        }
    }
}
