using System;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// Quaternion struct 
    /// </summary> 
    public struct Quaternion
    {
        #region Public Constructors

        /// <summary>
        /// Constructor for a Quaternion which has the specified values.
        /// </summary>
        public Quaternion(double x, double y, double z, double w) : this()
        {
            // Need to explicitly set all of the fields because this is a struct
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        ///     ConstructRotation - Constructs a quaternion which will rotate by angleInDegrees around the given axis
        /// </summary>
        /// <param name='axisOfRotation'>The axis to rotate around</param>
        /// <param name='angleInDegrees'>The angle (in degrees) to rotate</param>
        public Quaternion(Vector3D axisOfRotation, double angleInDegrees) : this()
        {
            // Reducing modulo 360 keeps the sine and cosine arguments small; the sign is kept, so
            // -450 becomes -90 and rotates the other way.
            angleInDegrees %= 360.0;
            double angleInRadians = angleInDegrees * (Math.PI / 180.0);
            double magnitude = axisOfRotation.Length;

            // A zero-length axis cannot be normalised, so it is rejected rather than yielding NaN
            // components.
            if (magnitude == 0)
            {
                throw new InvalidOperationException("axisOfRotation cannot be zero");
            }
            else
            {
                // Unit axis times sin(angle/2) gives the vector part; for 90 degrees about (0,0,2)
                // this is (0,0,0.7071) with W 0.7071.
                Vector3D axis = axisOfRotation / magnitude * (Math.Sin(0.5 * angleInRadians));

                X = axis.X;
                Y = axis.Y;
                Z = axis.Z;
                W = Math.Cos(0.5 * angleInRadians);
            }
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        ///     The axis of rotation for this quaternion
        /// </summary>
        public Vector3D Axis
        {
            // Normalising the vector part recovers the unit axis; for an identity quaternion the
            // vector part is zero and any axis will do, so the Y axis is returned.
            get
            {
                if (X == 0 && Y == 0 && Z == 0)
                    return new Vector3D(0, 1, 0);
                Vector3D normal = new Vector3D(X, Y, Z);
                normal.Normalize();
                return normal;
            }
        }

        /// <summary>
        ///     The angle (expressed in degrees) about the axis of rotation for this Quaternion
        /// </summary>
        public double Angle
        {
            get
            {
                double length = Math.Sqrt((X * X) + (Y * Y) + (Z * Z));
                double halfangle = W;

                // Only an infinite length exceeds MaxValue; dividing by the largest component
                // keeps the squares finite before the retry.
                if (length > Double.MaxValue) // Overflow
                {
                    double max = Math.Max(Math.Abs(X), Math.Max(Math.Abs(Y), Math.Abs(Z)));
                    double xx = X / max;
                    double yy = Y / max;
                    double zz = Z / max;
                    length = Math.Sqrt((xx * xx) + (yy * yy) + (zz * zz));
                    // W is scaled by the same factor so the Atan2 ratio, and hence the angle, is
                    // unchanged.
                    halfangle = W / max;
                }

                // For very low magnitude quaternions arctan will be more accurate
                return Math.Atan2(length, halfangle) * (180.0 / Math.PI) * 2.0;
            }
        }

        /// <summary>
        /// X component of the quaternion
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y component of the quaternion
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Z component of the quaternion
        /// </summary>
        public double Z { get; set; }

        /// <summary>
        /// W component of the quaternion
        /// </summary>
        public double W { get; set; }

        #endregion Public Properties
    }
}
