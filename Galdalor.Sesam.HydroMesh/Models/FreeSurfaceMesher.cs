using Galdalor.Sesam.HydroMesh.IO;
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
            var waterlines = new List<IWaterline>();
            new Waterlines(PlnFileReader.ReadSectionModel(defaults, ""), defaults, waterlines).CreateWaterlinesIgnoreType();
            return waterlines;
        }
    }
}
