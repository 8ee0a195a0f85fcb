/*
 * Builds NURBS surface backends in two ways: from a nested control point grid with knot vectors
 * and degrees for the U and V directions, or from four curve backends for a Gordon–Coons surface.
 */
namespace OBBEBEX.One.Geometry.Shapes.Surfaces.Implementors
{
    using System.Collections.Generic;

    public interface INurbsSurfaceImplementorFactory
    {
        INurbsSurfaceImplementor CreateNurbsSurface(IEnumerable<IEnumerable<Point3D>> controlPoints, IEnumerable<double> uKnots, IEnumerable<double> vKnots, int uDegree, int vDegree);

        INurbsSurfaceImplementor CreateGordonCoonsSurface(Curves.Implementors.INurbsCurveImplementor start1, Curves.Implementors.INurbsCurveImplementor end1, Curves.Implementors.INurbsCurveImplementor start2, Curves.Implementors.INurbsCurveImplementor end2);
    }
}
