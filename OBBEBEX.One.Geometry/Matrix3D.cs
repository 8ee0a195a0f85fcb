namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A 3x3 matrix for row vectors: Transform returns v * M.
    /// </summary>
    public struct Matrix3D
    {
        public Matrix3D(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
        {
            M11 = m11; M12 = m12; M13 = m13;
            M21 = m21; M22 = m22; M23 = m23;
            M31 = m31; M32 = m32; M33 = m33;
        }

        public double M11 { get; }
        public double M12 { get; }
        public double M13 { get; }
        public double M21 { get; }
        public double M22 { get; }
        public double M23 { get; }
        public double M31 { get; }
        public double M32 { get; }
        public double M33 { get; }

        public static Matrix3D Identity { get; } = new Matrix3D(1, 0, 0, 0, 1, 0, 0, 0, 1);

        /// <summary>
        /// Builds the matrix whose rows are the given vectors.
        /// </summary>
        public static Matrix3D FromVectors(Vector3D row1, Vector3D row2, Vector3D row3)
        {
            return new Matrix3D(row1.X, row1.Y, row1.Z, row2.X, row2.Y, row2.Z, row3.X, row3.Y, row3.Z);
        }

        public Matrix3D Transpose()
        {
            return new Matrix3D(M11, M21, M31, M12, M22, M32, M13, M23, M33);
        }

        public Vector3D Transform(Vector3D v)
        {
            return new Vector3D(
                v.X * M11 + v.Y * M21 + v.Z * M31,
                v.X * M12 + v.Y * M22 + v.Z * M32,
                v.X * M13 + v.Y * M23 + v.Z * M33);
        }

        /// <summary>
        /// Compares two matrices for exact equality.
        /// </summary>
        public static bool Equals(Matrix3D matrix1, Matrix3D matrix2)
        {
            return matrix1.M11 == matrix2.M11 && matrix1.M12 == matrix2.M12 && matrix1.M13 == matrix2.M13 &&
                matrix1.M21 == matrix2.M21 && matrix1.M22 == matrix2.M22 && matrix1.M23 == matrix2.M23 &&
                matrix1.M31 == matrix2.M31 && matrix1.M32 == matrix2.M32 && matrix1.M33 == matrix2.M33;
        }

        public override bool Equals(object o)
        {
            return o is Matrix3D && Equals(this, (Matrix3D)o);
        }

        public override int GetHashCode()
        {
            return M11.GetHashCode() ^ M12.GetHashCode() ^ M13.GetHashCode() ^
                M21.GetHashCode() ^ M22.GetHashCode() ^ M23.GetHashCode() ^
                M31.GetHashCode() ^ M32.GetHashCode() ^ M33.GetHashCode();
        }
    }
}
