using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using GALDALOR.Sesam.Commons.IO.NET;
using System;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Finds the waterlines of a FEM model from its wet elements, those loaded by the dummy
    /// hydro pressure.
    /// </summary>
    public class WaterLineFromFEMFileBuilder
    {
        public WaterLineFromFEMFileBuilder(SuperElementModel model, PlnToSsgTransformer transformer, bool ignoreAllDry)
        {
            throw new NotImplementedException();
        }

        public SurfaceMeshModelSetting CreateSurfaceMeshSetting(DefaultValues defaults)
        {
            throw new NotImplementedException();
        }
    }
}
