using OBBEBEX.One.Geometry.Shapes.Points.Implementors;

namespace OBBEBEX.One.Geometry.Shapes.Points
{
    public class PointFactory
    {
        private IPointImplementorFactory implementor;

        public PointFactory(IPointImplementorFactory implementor)
        {
            this.implementor = implementor;
        }

        public Point CreatePoint(Point3D position)
        {
            // Wraps whatever point engine the injected factory creates.
            return new Point(this.implementor.CreatePoint(position));
        }
    }
}
