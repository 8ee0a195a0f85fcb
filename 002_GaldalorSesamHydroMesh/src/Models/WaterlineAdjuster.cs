using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public static class WaterlineAdjuster
    {
        public static void Adjust(List<Polyline> waterlines, double structureLength, bool isXzOnly)
        {
            throw new NotImplementedException();
        }
    }
}
