using Galdalor.Sesam.HydroMesh.Geometries;
using GALDALOR.Sesam.Commons.Geometry;
using System;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// The extent of a model's waterline points, and what follows from it: symmetry, length and
    /// the centre of the free surface.
    /// </summary>
    public class GlobalModelData
    {
        public GlobalModelData(int index)
        {
            throw new NotImplementedException();
        }

        public void StoreMinMax(Point3d point) { throw new NotImplementedException(); }
        public bool IsXzSymmetric() { throw new NotImplementedException(); }
        public bool IsYzSymmetric() { throw new NotImplementedException(); }
        public double StructureLength() { throw new NotImplementedException(); }
        public Point3D GetFreeSurfaceCenter(bool isXzSymmetric, Point3D center) { throw new NotImplementedException(); }
    }
}
