/*
 * Extends the curve contract with the NURBS definition (control points, degree, knot vector,
 * weights) and flags for shape properties such as closed, planar, rational or Bezier.
 */
namespace OBBEBEX.One.Geometry.Shapes.Curves.Implementors
{
    using System.Collections.Generic;

    public interface INurbsCurveImplementor : ICurveImplementor
    {
        IEnumerable<Point3D> ControlPoints { get; }
        int Degree { get; }
        IEnumerable<double> KnotVector { get; }
        IEnumerable<double> Weights { get; }
        bool IsClosed { get; }
        bool IsPolyline { get; }
        bool IsSelfIntersecting { get; }
        bool IsSmooth { get; }
        bool IsBezierCurve { get; }
        bool IsRational { get; }
        bool IsPlanar { get; }
    }
}
