using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A coordinate system is a right-handed orthonormal system with X,Y,Z axes normalized and perpendicular to the other.
    /// The coordinate system is immutable. The axes can only be set at construction.
    /// </summary>
    public struct CoordinateSystem
    {
        private readonly Matrix3D matrix; //NOTE: matrix need never be any other than a three dimensional ortho-normalized matrix with determinant == 1 i.e. a pure rotation matrix

        // A private constructor that bypasses the axis adjustment of the public constructors
        private CoordinateSystem(Matrix3D matrix)
        {
            // Trusts the caller to pass a pure rotation matrix, because no normalization or
            // orthogonalization happens on this path.
            this.matrix = matrix;
        }

        /// <summary>
        /// Constructor of the CoordinateSystem struct.
        /// </summary>
        /// <remarks>If given axes are not orthogonal errors will be adjusted before the object is returned</remarks>
        /// <param name="xAxis">x-axis</param>
        /// <param name="zAxis">z-axis</param>
		public CoordinateSystem(Vector3D xAxis, Vector3D zAxis)
        {
            //Handle irregular or illegal parameters

            if (xAxis == Vector3D.Null)
            {
                // A zero x-axis has no direction, so global x is used instead of normalizing,
                // which would divide by zero.
                xAxis = new Vector3D(1, 0, 0);
            }
            else
            {
                xAxis = xAxis.Normalized();
            }

            // A zero z-axis, or one parallel or antiparallel to x, cannot fix the rotation about
            // x. Without this check the cross product below would be a zero vector.
            if (zAxis == Vector3D.Null || xAxis == zAxis.Normalized() || xAxis == -zAxis.Normalized())
            {
                // Ambigious direction on on the axis perpendicular to x
                // Pick one
                this.matrix = new CoordinateSystem(xAxis).matrix;
                return;
            }

            //x and z are free normalized so z is adjusted relative to x

            zAxis = zAxis.Normalized();
            // The order z × x gives a right-handed y. Swapping the operands would flip y and make
            // the determinant -1.
            Vector3D yAxis = Vector3D.CrossProduct(zAxis, xAxis).Normalized();
            // z is rebuilt from x × y, so a z that was not perpendicular to x is tilted into the
            // plane normal to x. For example, x=(1,0,0) with z=(1,0,1) gives y=(0,1,0) and
            // z=(0,0,1).
            zAxis = Vector3D.CrossProduct(xAxis, yAxis).Normalized();

            // The rows of the matrix are the axes. X, Y and Z read them back as rows M1x, M2x and
            // M3x.
            this.matrix = Matrix3D.FromVectors(xAxis, yAxis, zAxis);
        }

        /// <summary>
        /// Constructor of the CoordinateSystem struct.
        /// zAxis is defined as global z (0,0,1) orthogonalized w.r.t x-axis
        /// </summary>
        /// <remarks>If given x-axis is global z the y-axis will be global y</remarks>
        /// <param name="xAxis">x-axis</param>
        public CoordinateSystem(Vector3D xAxis)
        {
            //Handle irregular parameters

            if (xAxis == Vector3D.Null)
            {
                xAxis = new Vector3D(1, 0, 0);
            }
            else
            {
                xAxis = xAxis.Normalized();
            }

            // Global z is preferred as the up reference, so that for a horizontal x the local z
            // stays vertical.
            Vector3D zAxis = new Vector3D(0, 0, 1);

            // The check is exact, so an x-axis that is only nearly vertical still uses global z.
            // The cross product is then short but nonzero before normalization.
            if (zAxis == xAxis || -zAxis == xAxis)                     // x-axis is z
            {
                zAxis = new Vector3D(0, 1, 0);      // use the global y
            }

            // For x=(0,0,1) with the y reference this gives y=(0,1,0)×(0,0,1)=(1,0,0), and then
            // z=x×y=(0,1,0).
            Vector3D yAxis = Vector3D.CrossProduct(zAxis, xAxis).Normalized();
            zAxis = Vector3D.CrossProduct(xAxis, yAxis).Normalized();

            this.matrix = Matrix3D.FromVectors(xAxis, yAxis, zAxis);
        }

        /// <summary>
        /// Returns a unit vector corresponding to the x-axis of the local coordinate system expressed in global coordinates.
        /// </summary>
        public Vector3D X
        {
            get { return new Vector3D(matrix.M11, matrix.M12, matrix.M13); }
        }

        /// <summary>
        /// Returns a unit vector corresponding to the y-axis of the local coordinate system expressed in global coordinates.
        /// </summary>
        public Vector3D Y
        {
            get { return new Vector3D(matrix.M21, matrix.M22, matrix.M23); }
        }

        /// <summary>
        /// Returns a unit vector corresponding to the z-axis of the local coordinate system expressed in global coordinates.
        /// </summary>
        public Vector3D Z
        {
            get { return new Vector3D(matrix.M31, matrix.M32, matrix.M33); }
        }

        /// <summary>
        /// Performs a vector transform from global coordinates to local coordinates.
        /// </summary>
        /// <param name="v">A vector expressed in global coordinates.</param>
        /// <returns>The vector expressed in local coordinates.</returns>
		public Vector3D TransformFromGlobalCoordinateSystem(Vector3D v)
        {
            // For a rotation matrix the transpose is the inverse, so no general inversion is
            // needed.
            return matrix.Transpose().Transform(v);
        }

        /// <summary>
        /// Performs a point transform from global coordinates to local coordinates.
        /// </summary>
        /// <param name="p">A point expressed in global coordinates.</param>
        /// <returns>The point expressed in local coordinates.</returns>
		public Point3D TransformFromGlobalCoordinateSystem(Point3D p)
        {
            // Points are turned into vectors from the origin, because the system has no
            // translation and only rotates about the global origin.
            return Point3D.Origin + TransformFromGlobalCoordinateSystem(p - Point3D.Origin);
        }

        /// <summary>
        /// Performs a vector transform from local coordinates to global coordinates.
        /// </summary>
        /// <param name="v">A vector expressed in local coordinates.</param>
        /// <returns>The vector expressed in global coordinates.</returns>
        public Vector3D TransformToGlobalCoordinateSystem(Vector3D v)
        {
            return matrix.Transform(v);
        }

        /// <summary>
        /// Performs a point transform from local coordinates to global coordinates.
        /// </summary>
        /// <param name="p">A point expressed in local coordinates.</param>
        /// <returns>The point expressed in global coordinates.</returns>
		public Point3D TransformToGlobalCoordinateSystem(Point3D p)
        {
            return Point3D.Origin + TransformToGlobalCoordinateSystem(p - Point3D.Origin);
        }


        /// <summary>
        /// Compares two coordinate systems for exact equality.
        /// </summary>
        /// <param name="system1">System to compare to system2.</param>
        /// <param name="system2">System to compare to system1.</param>
        public static bool operator ==(CoordinateSystem system1,
            CoordinateSystem system2)
        {
            // This compares matrix entries exactly, so two systems built from slightly different
            // inputs that round differently are not equal.
            return Matrix3D.Equals(system1.matrix, system2.matrix);
        }

        /// <summary>
        /// Compares two coordinate systems for exact inequality.
        /// </summary>
        /// <param name="system1">System to compare to system2.</param>
        /// <param name="system2">System to compare to system1.</param>
        public static bool operator !=(CoordinateSystem system1,
            CoordinateSystem system2)
        {
            return !(system1 == system2);
        }

        /// <summary>
        /// Compares two coordinate systems for exact equality.
        /// </summary>
        /// <param name="system1">System to compare to system2.</param>
        /// <param name="system2">System to compare to system1.</param>
        public static bool Equals(CoordinateSystem system1,
            CoordinateSystem system2)
        {
            return system1 == system2;
        }

        /// <summary>
        /// Equals - compares this CoordinateSystem with the passed in object.
        /// </summary>
        /// <param name="o">Object to compare to this</param>
        /// <returns>
        /// bool - true if the object is an instance of CoordinateSystem and if it's equal to "this".
        /// </returns>
        public override bool Equals(Object o)
        {
            if ((null == o) || !(o is CoordinateSystem))
            {
                return false;
            }

            return Equals(this, (CoordinateSystem)o);
        }

        /// <summary>
        /// Equals - compares this CoordinateSystem with the passed in CoordinateSystem.
        /// </summary>
        /// <returns>
        /// bool - true if "value" is equal to "this".
        /// </returns>
        /// <param name='value'>
        /// The CoordinateSystem to compare to "this"
        /// </param>
        public bool Equals(CoordinateSystem value)
        {
            return Equals(this, value);
        }

        /// <summary>
        /// GetHashCode - returns a suitable hashcode for a CoordinateSystem
        /// </summary>
        public override int GetHashCode()
        {
            // This hashes the same matrix that equality compares, which keeps the hash consistent
            // with ==.
            return matrix.GetHashCode();
        }

        /// <summary>
        /// A coordinate system equal to the global coordinate system with origin at (0,0,0) and axes as (1,0,0), (0,1,0) and (0,0,1).
        /// </summary>
        public static CoordinateSystem Global { get; } = new CoordinateSystem(Matrix3D.Identity);
    }
}
