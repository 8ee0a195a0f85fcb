/*
 * Exposes a point backend's location as one read-only Point3D.
 */
namespace OBBEBEX.One.Geometry.Shapes.Points.Implementors
{
    public interface IPointImplementor
    {
        Point3D Position { get; }
    }
}
