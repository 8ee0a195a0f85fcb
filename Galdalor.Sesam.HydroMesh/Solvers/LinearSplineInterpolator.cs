using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Solvers
{
    public static class LinearSplineInterpolator
    {
        /// <summary>
        /// pointCount points along the piecewise-linear curve, both ends kept.
        /// </summary>
        public static List<Point3D> DivideCurve(List<Point3D> points, int pointCount)
        {
            return PointsAt(points, Enumerable.Range(0, pointCount).Select(i => (double)i / (pointCount - 1)).ToList());
        }

        /// <summary>
        /// The points at the given fractions (0 to 1, ascending) of the curve's length; the ends are
        /// copies of the curve's ends.
        /// </summary>
        internal static List<Point3D> PointsAt(List<Point3D> points, List<double> fractions)
        {
            var lengths = new double[points.Count];
            for (int i = 1; i < points.Count; i++)
                lengths[i] = lengths[i - 1] + points[i].DistanceTo(points[i - 1]);

            var result = new List<Point3D>();
            var k = 1;
            foreach (var fraction in fractions)
            {
                var s = fraction * lengths[points.Count - 1];
                while (k < points.Count - 1 && lengths[k] < s) k++;
                var segment = lengths[k] - lengths[k - 1];
                var t = segment > 0 ? (s - lengths[k - 1]) / segment : 0;
                result.Add(points[k - 1] + t * (points[k] - points[k - 1]));
            }
            result[0] = new Point3D(points[0].X, points[0].Y, points[0].Z);
            result[result.Count - 1] = new Point3D(points[points.Count - 1].X, points[points.Count - 1].Y, points[points.Count - 1].Z);
            return result;
        }
    }
}
