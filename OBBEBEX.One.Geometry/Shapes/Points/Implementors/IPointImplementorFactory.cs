/*
 * Creates a point backend from a given Point3D position value.
 */
namespace OBBEBEX.One.Geometry.Shapes.Points.Implementors
{
    public interface IPointImplementorFactory
    {
        IPointImplementor CreatePoint(Point3D point);
    }
}
