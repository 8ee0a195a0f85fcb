using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Solvers
{
    public static class LinearSplineInterpolator
    {
        /// <summary>
        /// pointCount points along the piecewise-linear curve, both ends kept.
        /// </summary>
        public static List<Point3D> DivideCurve(List<Point3D> points, int pointCount)
        {
            throw new NotImplementedException();
        }
    }
}
