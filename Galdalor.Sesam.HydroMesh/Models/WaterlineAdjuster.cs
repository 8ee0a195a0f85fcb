using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public static class WaterlineAdjuster
    {
        /// <summary>
        /// For an XZ-symmetric model, line ends within a thousandth of the structure length of
        /// y = 0 are put on it, so that the half free surface closes at the symmetry plane.
        /// </summary>
        public static void Adjust(List<Polyline> waterlines, double structureLength, bool isXzOnly)
        {
            if (!isXzOnly) return;
            var tolerance = 1e-3 * structureLength;
            foreach (var line in waterlines)
            {
                if (line.Count == 0) continue;
                foreach (var index in new[] { 0, line.Count - 1 })
                {
                    if (Math.Abs(line[index].Y) < tolerance)
                        line[index] = new Point3D(line[index].X, 0, line[index].Z);
                }
            }
        }
    }
}
