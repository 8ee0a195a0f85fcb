using Galdalor.Sesam.HydroMesh.Models;
using System;

namespace Galdalor.Sesam.HydroMesh.Solvers
{
    /// <summary>
    /// Fills a patch's interior nodes from its boundary nodes.
    /// </summary>
    public static class MeshingSolver
    {
        public static void CreateMesh(SurfaceMeshPatch patch)
        {
            throw new NotImplementedException();
        }
    }
}
