/*
 * One sample point of a vessel surface, with its normal and the flow density computed there.
 */
namespace SprayDiagram
{
    class CoordinatePixel
    {
        public c3 Position;
        public c3 Normal;
        public double FlowDensity;

        public CoordinatePixel(c3 position, c3 normal)
        {
            Position = position;
            Normal = normal;
        }
    }
}
