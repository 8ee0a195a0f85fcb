namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// An axis-aligned 2-D extent in the X-Y plane.
    /// </summary>
    public struct Rectangle
    {
        public Rectangle(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public double MinX { get; }

        public double MinY { get; }

        public double MaxX { get; }

        public double MaxY { get; }
    }
}
