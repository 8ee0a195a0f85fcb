using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Utils;
using Point3d = OBBEBEX.One.Geometry.Point3D;
using System;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// The extent of a model's waterline points, and what follows from it: symmetry, length and
    /// the centre of the free surface.
    /// </summary>
    public class GlobalModelData
    {
        private const double Tolerance = 1e-5;
        private double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
        private double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;

        /// <summary>
        /// index: the number of the model described, 0 for the outer hull.
        /// </summary>
        public GlobalModelData(int index)
        {
        }

        public void StoreMinMax(Point3d point)
        {
            minX = Math.Min(minX, point.X);
            minY = Math.Min(minY, point.Y);
            minZ = Math.Min(minZ, point.Z);
            maxX = Math.Max(maxX, point.X);
            maxY = Math.Max(maxY, point.Y);
            maxZ = Math.Max(maxZ, point.Z);
        }

        /// <summary>
        /// All points lie on one side of y = 0.
        /// </summary>
        public bool IsXzSymmetric() { return minY >= -Tolerance || maxY <= Tolerance; }

        /// <summary>
        /// All points lie on one side of x = 0.
        /// </summary>
        public bool IsYzSymmetric() { return minX >= -Tolerance || maxX <= Tolerance; }
        public double StructureLength() { return maxX - minX; }

        /// <summary>
        /// The symmetry the extent shows; isx or isy equal to 0 switches that plane off.
        /// </summary>
        public Symmetry GetSymmetry(int? isx, int? isy)
        {
            return (IsXzSymmetric() && isx != 0 ? Symmetry.XZSymmetricOnly : Symmetry.None)
                | (IsYzSymmetric() && isy != 0 ? Symmetry.YZSymmetricOnly : Symmetry.None);
        }

        /// <summary>
        /// The given centre, else the middle of the extent, on y = 0 for an XZ-symmetric model.
        /// </summary>
        public Point3D GetFreeSurfaceCenter(bool isXzSymmetric, Point3D center)
        {
            return center ?? new Point3D((minX + maxX) / 2, isXzSymmetric ? 0 : (minY + maxY) / 2, (minZ + maxZ) / 2);
        }
    }
}
