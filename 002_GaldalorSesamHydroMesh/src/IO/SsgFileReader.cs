using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using System;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Reads a dry hull file (_dry.ssg) back and cuts its waterlines at a z level.
    /// </summary>
    public static class SsgFileReader
    {
        public static SurfaceMeshModelSetting ReadSetting(string fileName, double zLevel)
        {
            throw new NotImplementedException();
        }

        public static SurfaceMeshModel ReadModel(string fileName, double zLevel = 0, int index = 1)
        {
            throw new NotImplementedException();
        }
    }
}
