/*
 * Builds NurbsSurface objects by asking an injected implementor factory for the implementor and
 * wrapping the result. The actual surface construction happens behind
 * INurbsSurfaceImplementorFactory.
 */
using OBBEBEX.One.Geometry.Shapes.Curves;
using OBBEBEX.One.Geometry.Shapes.Surfaces.Implementors;
using System.Collections.Generic;

namespace OBBEBEX.One.Geometry.Shapes.Surfaces
{
    public class NurbsSurfaceFactory
    {
        private INurbsSurfaceImplementorFactory implementorFactory;

        public NurbsSurfaceFactory(INurbsSurfaceImplementorFactory implementorFactory)
        {
            this.implementorFactory = implementorFactory;
        }

        public NurbsSurface CreateNurbsSurface(IEnumerable<IEnumerable<Point3D>> controlPoints, IEnumerable<double> uKnots, IEnumerable<double> vKnots, int uDegree, int vDegree)
        {
            return new NurbsSurface(implementorFactory.CreateNurbsSurface(controlPoints, uKnots, vKnots, uDegree, vDegree));
        }

        public NurbsSurface CreateGordonCoonsSurface(NurbsCurve start1, NurbsCurve end1, NurbsCurve start2, NurbsCurve end2)
        {
            // Passes the curves' NURBS implementors, not the wrapper objects, to the factory. A
            // null curve argument therefore throws a NullReferenceException here, before the
            // factory is called.
            return new NurbsSurface(implementorFactory.CreateGordonCoonsSurface(start1.Implementor, end1.Implementor, start2.Implementor, end2.Implementor));
        }
    }
}
