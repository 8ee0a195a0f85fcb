/*
 * Extends Surface with read-only NURBS data: both knot vectors, both degrees, and the weights and
 * control points as nested sequences, each forwarded to the implementor.
 */
using OBBEBEX.One.Geometry.Shapes.Surfaces.Implementors;
using System.Collections.Generic;

namespace OBBEBEX.One.Geometry.Shapes.Surfaces
{
    public class NurbsSurface : Surface
    {
        public NurbsSurface(INurbsSurfaceImplementor implementor) : base(implementor)
        {
        }

        /// <summary>
        /// The cast cannot fail here, because the constructor accepts only an
        /// INurbsSurfaceImplementor.
        /// </summary>
        public new INurbsSurfaceImplementor Implementor => (INurbsSurfaceImplementor)base.Implementor;

        public IEnumerable<double> KnotVectorU => Implementor.KnotVectorU;
        public IEnumerable<double> KnotVectorV => Implementor.KnotVectorV;
        public int DegreeU => Implementor.DegreeU;
        public int DegreeV => Implementor.DegreeV;
        public IEnumerable<IEnumerable<double>> Weights => Implementor.Weights;
        public IEnumerable<IEnumerable<Point3D>> ControlPoints => Implementor.ControlPoints;
    }
}
