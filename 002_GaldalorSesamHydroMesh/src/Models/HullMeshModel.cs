using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// The hull's panels, meshed from the section patches and split at the water level.
    /// </summary>
    public class HullMeshModel
    {
        public IEnumerable<MeshPatchBase> GetWetPatchEnumerable()
        {
            throw new NotImplementedException();
        }
    }
}
