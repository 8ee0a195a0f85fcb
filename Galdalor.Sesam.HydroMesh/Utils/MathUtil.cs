/*
 * Compares doubles within the absolute tolerance Constants.MATH_EPSILON instead of testing for
 * exact equality.
 */
using System;

namespace Galdalor.Sesam.HydroMesh.Utils
{
    public static class MathUtil
    {
        public static bool IsClose(double a, double b)
        {
            return Math.Abs(a - b) < Constants.MATH_EPSILON;
        }
    }
}
