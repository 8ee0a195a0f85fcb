/*
 * Gives every model a read-only name and symmetry setting.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Utils;
using GALDALOR.Sesam.Commons.ElementModel;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface IModelBase
    {
        string Name { get; }

        Symmetry SymmetrySetting { get; }
    }
}
