/*
 * Wraps a point implementor and reads Position from it on every access instead of storing the
 * value.
 */
using OBBEBEX.One.Geometry.Shapes.Points.Implementors;

namespace OBBEBEX.One.Geometry.Shapes.Points
{
    public class Point
    {
        private IPointImplementor implementor;

        public Point(IPointImplementor implementor)
        {
            this.implementor = implementor;
        }

        public IPointImplementor Implementor => implementor;

        public Point3D Position => implementor.Position;
    }
}
