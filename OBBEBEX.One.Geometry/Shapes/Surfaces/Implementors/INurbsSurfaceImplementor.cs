/*
 * Extends the surface contract with NURBS data for both parametric directions: a knot vector and
 * degree per direction, plus nested grids of weights and control points.
 */
namespace OBBEBEX.One.Geometry.Shapes.Surfaces.Implementors
{
    using System.Collections.Generic;

    public interface INurbsSurfaceImplementor : ISurfaceImplementor
    {
        IEnumerable<double> KnotVectorU { get; }
        IEnumerable<double> KnotVectorV { get; }
        int DegreeU { get; }
        int DegreeV { get; }
        IEnumerable<IEnumerable<double>> Weights { get; }
        IEnumerable<IEnumerable<Point3D>> ControlPoints { get; }
    }
}
