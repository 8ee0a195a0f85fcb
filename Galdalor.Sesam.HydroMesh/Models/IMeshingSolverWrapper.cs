/*
 * Builds a surface mesh patch from edge polylines; the two coefficients default to 100 and 0.
 */
using System.Collections.Generic;
using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface IMeshingSolverWrapper
    {
        SurfaceMeshPatch CreateMesh(List<IPolyline> edges, double radialA = 100.0, double circumferentialA = 0.0);
    }
}
