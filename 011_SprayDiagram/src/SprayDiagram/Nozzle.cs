using System;

namespace SprayDiagram
{
    class Nozzle
    {
        // Full angle of the spray cone, in radians.
        public static double SprayAngle;
        // Cosine of the half angle of the spray cone.
        public static double CosAlpha;
        // Flow of each nozzle, SI.
        public static double FlowPerNozzle;

        public c3 Position;

        public Nozzle(c3 position)
        {
            Position = position;
        }

        public static void SetNozzleInfo(double sprayAngle, double flowPerNozzle)
        {
            SprayAngle = sprayAngle;
            CosAlpha = Math.Cos(0.5 * sprayAngle);
            FlowPerNozzle = flowPerNozzle;
        }
    }
}
