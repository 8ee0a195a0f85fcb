using Point3d = OBBEBEX.One.Geometry.Point3D;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// A mutable point; copies are made explicitly, so edges and patches do not share points.
    /// </summary>
    public class Point3D
    {
        public Point3D()
        { }

        public Point3D(double x, double y, double z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Point3d point) : this(point.X, point.Y, point.Z)
        { }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double DistanceTo(Point3D point)
        {
            return (this - point).Length;
        }

        public Point3d AsGeometryPoint3d()
        {
            return new Point3d(X, Y, Z);
        }

        public static Vector3D operator -(Point3D p1, Point3D p2)
        {
            return new Vector3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }

        public static Point3D operator +(Point3D point, Vector3D vector)
        {
            return new Point3D(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }

        /// <summary>
        /// The point is a row vector multiplied on the left of the matrix.
        /// </summary>
        public static Point3D operator *(Point3D point, Matrix3D matrix)
        {
            return matrix.Transform(point);
        }
    }
}
