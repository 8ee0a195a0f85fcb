/*
 * Carries three translation deltas, three rotation values and the RotationFirst flag, and compares
 * two such sets value by value with a tolerance.
 */
using Galdalor.Sesam.HydroMesh.Utils;
using System;

namespace Galdalor.Sesam.HydroMesh
{

    [Serializable]
    public class TransformationParameters
    {
        /// <summary>
        /// Leaves every property at its default: false and all zeros.
        /// </summary>
        public TransformationParameters()
        { }

        public TransformationParameters(bool rotateFirst, double dx, double dy, double dz, double rotx, double roty, double rotz)
        {
            RotationFirst = rotateFirst;
            DeltaX = dx;
            DeltaY = dy;
            DeltaZ = dz;
            RotationX = rotx;
            RotationY = roty;
            RotationZ = rotz;
        }

        #region Properties

        public bool RotationFirst { get; set; }

        public double DeltaX { get; set; }

        public double DeltaY { get; set; }

        public double DeltaZ { get; set; }

        public double RotationX { get; set; }

        public double RotationY { get; set; }

        public double RotationZ { get; set; }

        #endregion

        /// <summary>
        /// Returns false for null; otherwise the flag must match exactly and each of the six
        /// doubles is compared with MathUtil.IsClose rather than with ==.
        /// </summary>
        public bool Equals(TransformationParameters parameters)
        {
            return parameters != null && parameters.RotationFirst == RotationFirst &&
                MathUtil.IsClose(parameters.DeltaX, DeltaX) && MathUtil.IsClose(parameters.DeltaY, DeltaY) &&
                MathUtil.IsClose(parameters.DeltaZ, DeltaZ) && MathUtil.IsClose(parameters.RotationX, RotationX) &&
                MathUtil.IsClose(parameters.RotationY, RotationY) && MathUtil.IsClose(parameters.RotationZ, RotationZ);
        }

        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so an instance of a derived type never equals a
            // base instance even when every value is the same.
            return obj != null && GetType() == obj.GetType() && Equals((TransformationParameters)obj);
        }

        public override int GetHashCode()
        {
            return RotationFirst.GetHashCode() ^ RotationX.GetHashCode() ^ RotationY.GetHashCode() ^
                RotationZ.GetHashCode() ^ DeltaX.GetHashCode() ^ DeltaY.GetHashCode() ^ DeltaZ.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("dx:{0}; dy:{1}, dz:{2}, rotx:{3}; roty:{4};rotz:{5}; rotate_first {6}",
                DeltaX, DeltaY, DeltaZ, RotationX, RotationY, RotationZ, RotationFirst);
        }
    }
}
