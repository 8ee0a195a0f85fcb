/*
 * Holds a read-only 3-D vector with unit scaling, cross product and negation; ==, Equals and
 * GetHashCode all rest on exact component equality, so equal vectors hash alike.
 */
using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// An immutable vector in 3-D space.
    /// </summary>
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        /// <summary>
        /// The zero vector.
        /// </summary>
        public static Vector3D Null { get; } = new Vector3D(0, 0, 0);

        /// <summary>
        /// Returns the vector scaled to unit length.
        /// </summary>
        public Vector3D Normalized()
        {
            // A zero-length vector such as Null gives 0/0 here, so every component comes out NaN.
            double length = Math.Sqrt(X * X + Y * Y + Z * Z);
            return new Vector3D(X / length, Y / length, Z / length);
        }

        public static Vector3D CrossProduct(Vector3D v1, Vector3D v2)
        {
            // For (1,0,0) and (0,1,0) the components are 0·0−0·1=0, 0·0−1·0=0 and 1·1−0·0=1,
            // giving (0,0,1); swapping the arguments negates it.
            return new Vector3D(v1.Y * v2.Z - v1.Z * v2.Y, v1.Z * v2.X - v1.X * v2.Z, v1.X * v2.Y - v1.Y * v2.X);
        }

        public static Vector3D operator -(Vector3D vector)
        {
            return new Vector3D(-vector.X, -vector.Y, -vector.Z);
        }

        /// <summary>
        /// Compares two vectors for exact equality.
        /// </summary>
        public static bool operator ==(Vector3D v1, Vector3D v2)
        {
            // No tolerance: values differing in the last bit are unequal, and a NaN component
            // makes a vector unequal even to itself.
            return v1.X == v2.X && v1.Y == v2.Y && v1.Z == v2.Z;
        }

        public static bool operator !=(Vector3D v1, Vector3D v2)
        {
            return !(v1 == v2);
        }

        public override bool Equals(object o)
        {
            return o is Vector3D && this == (Vector3D)o;
        }

        public override int GetHashCode()
        {
            // XOR of the component hashes, so (1,2,3) and (3,2,1) share a hash.
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }
    }
}
