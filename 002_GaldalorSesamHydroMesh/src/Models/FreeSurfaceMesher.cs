using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public static class FreeSurfaceMesher
    {
        /// <summary>
        /// The waterlines of the section model that the defaults name, in global coordinates.
        /// </summary>
        public static List<IWaterline> GetWaterlinesIgnoreType(IDefaultValues defaults)
        {
            throw new NotImplementedException();
        }
    }
}
