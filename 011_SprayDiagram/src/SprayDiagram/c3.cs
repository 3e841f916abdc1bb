/*
 * A small 3D vector with subtraction, division by a scalar and a dot product written as *. It also
 * builds vectors from polar forms and converts to Point3D. Length and CosTheta are built on the
 * dot product.
 */
using System;
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    struct c3
    {
        public double x;
        public double y;
        public double z;

        public c3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static c3 CylindricalPolar(double r, double phi, double z)
        {
            return new c3(r * Math.Cos(phi), r * Math.Sin(phi), z);
        }

        public static c3 SphericalPolar(double r, double theta, double phi)
        {
            // theta is measured from +z and phi from +x in the xy plane, so SphericalPolar(1, π/2,
            // 0) is (1, 0, 0).
            return new c3(r * Math.Sin(theta) * Math.Cos(phi), r * Math.Sin(theta) * Math.Sin(phi), r * Math.Cos(theta));
        }

        public Point3D ToPoint3D()
        {
            return new Point3D(x, y, z);
        }

        public double Length
        {
            get
            {
                return Math.Sqrt(this * this);
            }
        }

        // Cosine of the angle between this vector and another.
        public double CosTheta(c3 other)
        {
            // A zero-length vector gives NaN here, as 0/0 does in doubles.
            return (this * other) / (Length * other.Length);
        }

        public static c3 operator -(c3 a, c3 b)
        {
            return new c3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        // Scalar product.
        public static double operator *(c3 a, c3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static c3 operator /(c3 a, double d)
        {
            return new c3(a.x / d, a.y / d, a.z / d);
        }
    }
}
