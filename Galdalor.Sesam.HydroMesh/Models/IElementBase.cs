/*
 * Gives elements a read-only name, wet condition and orientation, plus settable Lcno and Zlevel.
 */
using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface IElementBase
    {
        string Name { get; }

        WetCondition WetCondition { get; }

        Orientation Orientation { get; }

        int Lcno { get; set; }

        double Zlevel { get; set; }
    }
}
