/*
 * Creates Point values by having an injected implementor factory build the implementation at a
 * position, then wrapping it.
 */
using OBBEBEX.One.Geometry.Shapes.Points.Implementors;

namespace OBBEBEX.One.Geometry.Shapes.Points
{
    public class PointFactory
    {
        private IPointImplementorFactory implementorFactory;

        /// <summary>
        /// Null is not checked here, so a missing factory surfaces only when CreatePoint is called.
        /// </summary>
        public PointFactory(IPointImplementorFactory implementorFactory)
        {
            this.implementorFactory = implementorFactory;
        }

        public Point CreatePoint(Point3D position)
        {
            // Wraps whatever point engine the injected factory creates.
            return new Point(this.implementorFactory.CreatePoint(position));
        }
    }
}
