/*
 * Extends Curve with read-only NURBS data (control points, degree, knot vector, weights) and shape
 * flags, each read straight from the implementor given to the constructor.
 */
using OBBEBEX.One.Geometry.Shapes.Curves.Implementors;
using System.Collections.Generic;

namespace OBBEBEX.One.Geometry.Shapes.Curves
{
    public class NurbsCurve : Curve
    {
        public NurbsCurve(INurbsCurveImplementor implementor) : base(implementor)
        {
        }

        /// <summary>
        /// Hides the base property with a cast. The constructor accepts only an
        /// INurbsCurveImplementor, so the cast holds.
        /// </summary>
        public new INurbsCurveImplementor Implementor => (INurbsCurveImplementor)base.Implementor;

        public IEnumerable<Point3D> ControlPoints => Implementor.ControlPoints;
        public int Degree => Implementor.Degree;
        public IEnumerable<double> KnotVector => Implementor.KnotVector;
        public IEnumerable<double> Weights => Implementor.Weights;
        public bool IsClosed => Implementor.IsClosed;
        public bool IsPolyline => Implementor.IsPolyline;
        public bool IsSelfIntersecting => Implementor.IsSelfIntersecting;
        public bool IsSmooth => Implementor.IsSmooth;
        public bool IsBezierCurve => Implementor.IsBezierCurve;
        public bool IsRational => Implementor.IsRational;
        public bool IsPlanar => Implementor.IsPlanar;
    }
}
