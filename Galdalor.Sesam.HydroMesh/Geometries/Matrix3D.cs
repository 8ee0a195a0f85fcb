/*
 * An affine transform for row vectors: a 3×3 linear part whose rows are the images of the x, y and
 * z axes, plus an offset row added after it, so Transform gives p * M + offset. Rotate builds the
 * quaternion's matrix and composes it after the current one through Multiply, which also carries
 * the offset through the new rotation. Translate only adds to the offset, which likewise acts
 * after all earlier steps. Invert replaces the whole transform, offset included, by the one that
 * undoes it.
 */
using System;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// An affine transformation for row vectors (point * matrix). Rotate and Translate append a
    /// step, so the steps take effect in the order they were added.
    /// </summary>
    public struct Matrix3D
    {
        /// <summary>
        /// Row i holds where unit axis i goes; Transform multiplies p.X by the first row, p.Y by
        /// the second and p.Z by the third.
        /// </summary>
        private double m11, m12, m13;
        private double m21, m22, m23;
        private double m31, m32, m33;
        private double offsetX, offsetY, offsetZ;

        /// <summary>
        /// Only the diagonal is set; default(Matrix3D) has all nine linear entries zero and maps
        /// every point onto its offset, so start from Identity.
        /// </summary>
        public static Matrix3D Identity => new Matrix3D { m11 = 1, m22 = 1, m33 = 1 };

        public void Rotate(Quaternion q)
        {
            // The rotation of a unit quaternion written for row vectors.
            var r = new Matrix3D
            {
                m11 = 1 - 2 * (q.Y * q.Y + q.Z * q.Z),
                m12 = 2 * (q.X * q.Y + q.W * q.Z),
                m13 = 2 * (q.X * q.Z - q.W * q.Y),
                m21 = 2 * (q.X * q.Y - q.W * q.Z),
                m22 = 1 - 2 * (q.X * q.X + q.Z * q.Z),
                m23 = 2 * (q.Y * q.Z + q.W * q.X),
                m31 = 2 * (q.X * q.Z + q.W * q.Y),
                m32 = 2 * (q.Y * q.Z - q.W * q.X),
                m33 = 1 - 2 * (q.X * q.X + q.Y * q.Y),
            };
            // Because the existing offset passes through r as well, earlier translations are
            // rotated: Translate(1,0,0) then a 90° rotation about z takes the origin to (1,0,0)
            // and then to (0,1,0).
            this = Multiply(this, r);
        }

        public void Translate(Vector3D offset)
        {
            offsetX += offset.X;
            offsetY += offset.Y;
            offsetZ += offset.Z;
        }

        /// <summary>
        /// Replaces this matrix by its inverse.
        /// </summary>
        public void Invert()
        {
            // Determinant by expansion along the first row; only an exact zero is refused.
            var det = m11 * (m22 * m33 - m23 * m32) - m12 * (m21 * m33 - m23 * m31) + m13 * (m21 * m32 - m22 * m31);
            if (det == 0)
                throw new InvalidOperationException("The matrix cannot be inverted.");
            var inverse = new Matrix3D
            {
                m11 = (m22 * m33 - m23 * m32) / det,
                m12 = (m13 * m32 - m12 * m33) / det,
                m13 = (m12 * m23 - m13 * m22) / det,
                m21 = (m23 * m31 - m21 * m33) / det,
                m22 = (m11 * m33 - m13 * m31) / det,
                m23 = (m13 * m21 - m11 * m23) / det,
                m31 = (m21 * m32 - m22 * m31) / det,
                m32 = (m12 * m31 - m11 * m32) / det,
                m33 = (m11 * m22 - m12 * m21) / det,
            };
            // p = (p' - offset) * inverse
            var offset = inverse.Transform(new Point3D(offsetX, offsetY, offsetZ));
            // The inverse still has a zero offset, so the Transform above gave offset * inverse;
            // negating it gives the inverse's own offset.
            inverse.offsetX = -offset.X;
            inverse.offsetY = -offset.Y;
            inverse.offsetZ = -offset.Z;
            this = inverse;
        }

        internal Point3D Transform(Point3D p)
        {
            return new Point3D(
                p.X * m11 + p.Y * m21 + p.Z * m31 + offsetX,
                p.X * m12 + p.Y * m22 + p.Z * m32 + offsetY,
                p.X * m13 + p.Y * m23 + p.Z * m33 + offsetZ);
        }

        private static Matrix3D Multiply(Matrix3D a, Matrix3D b)
        {
            var result = new Matrix3D
            {
                m11 = a.m11 * b.m11 + a.m12 * b.m21 + a.m13 * b.m31,
                m12 = a.m11 * b.m12 + a.m12 * b.m22 + a.m13 * b.m32,
                m13 = a.m11 * b.m13 + a.m12 * b.m23 + a.m13 * b.m33,
                m21 = a.m21 * b.m11 + a.m22 * b.m21 + a.m23 * b.m31,
                m22 = a.m21 * b.m12 + a.m22 * b.m22 + a.m23 * b.m32,
                m23 = a.m21 * b.m13 + a.m22 * b.m23 + a.m23 * b.m33,
                m31 = a.m31 * b.m11 + a.m32 * b.m21 + a.m33 * b.m31,
                m32 = a.m31 * b.m12 + a.m32 * b.m22 + a.m33 * b.m32,
                m33 = a.m31 * b.m13 + a.m32 * b.m23 + a.m33 * b.m33,
            };
            // The offset row is carried through b as a point.
            var offset = b.Transform(new Point3D(a.offsetX, a.offsetY, a.offsetZ));
            result.offsetX = offset.X;
            result.offsetY = offset.Y;
            result.offsetZ = offset.Z;
            return result;
        }
    }
}
