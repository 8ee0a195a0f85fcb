using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Writes patches as a FEM file: nodes and 4-node shell elements numbered as
    /// ConnectivityMatrixHelper.ConnectMatrix lays them out, mirrored copies included.
    /// </summary>
    public static class FemWriter
    {
        public static void WriteMeshFile(string fileName, Symmetry symmetry, IList<MeshPatchBase> patches)
        {
            throw new NotImplementedException();
        }
    }
}
