/*
 * A mutable 3-D vector with its Euclidean length and scaling by a scalar from either side.
 */
using System;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// A direction or offset in 3-D.
    /// </summary>
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// Scales this vector to unit length.
        /// </summary>
        public void Normalize()
        {
            // Goes through operator /, which multiplies by 1/Length; a zero vector gets an
            // infinite reciprocal and NaN components.
            this /= Length;
        }

        public static Vector3D operator *(Vector3D vector, double scalar)
        {
            return new Vector3D(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        }

        public static Vector3D operator *(double scalar, Vector3D vector)
        {
            return vector * scalar;
        }

        public static Vector3D operator /(Vector3D vector, double scalar)
        {
            // Division is multiplication by the reciprocal, so dividing by 0 gives infinite or NaN
            // components rather than throwing.
            return vector * (1 / scalar);
        }
    }
}
