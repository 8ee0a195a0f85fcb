// Stands in for the maker's GALDALOR.Sesam.Commons library, which cannot be had.
namespace GALDALOR.Sesam.Commons.Geometry
{
    /// <summary>
    /// A plain point value.
    /// </summary>
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
