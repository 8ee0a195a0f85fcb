using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// Points joined by straight segments. Area tests (clockwise, contains, inside point) treat
    /// the line as closed from the last point back to the first and work in the X-Y plane.
    /// </summary>
    public class Polyline : IPolyline
    {
        private const double Tolerance = 0.00001;

        public Polyline()
        { }

        public Polyline(List<Point3D> points) : this(points, PolylineType.None)
        { }

        public Polyline(List<Point3D> points, PolylineType type)
        {
            Points = new List<Point3D>(points);
            Type = type;
        }

        public PolylineType Type { get; set; }

        public PolylineShape Shape { get; set; }

        public List<Point3D> Points { get; set; } = new List<Point3D>();

        public int Count => Points.Count;

        public Point3D this[int index]
        {
            get => Points[index];
            set => Points[index] = value;
        }

        public void Add(Point3D point)
        {
            Points.Add(point);
        }

        public double Length()
        {
            return this.PolylineLength();
        }

        public Rectangle CalculateExtent()
        {
            return new Rectangle(Points.Min(p => p.X), Points.Min(p => p.Y), Points.Max(p => p.X), Points.Max(p => p.Y));
        }

        public void Redirect(bool isClockwise)
        {
            if (IsClockwise() != isClockwise)
                Reverse();
        }

        public void Reverse()
        {
            Points.Reverse();
        }

        public Polyline CreateReversedCopy()
        {
            var copy = new Polyline(Points.Select(p => new Point3D(p.AsGeometryPoint3d())).ToList(), Type) { Shape = Shape };
            copy.Reverse();
            return copy;
        }

        public bool IsClockwise()
        {
            return Points.IsClockwise();
        }

        /// <summary>
        /// Takes the middle of the first two crossings of the horizontal line halfway up the
        /// extent, which lies inside by the even-odd rule of Contains.
        /// </summary>
        public Point3D FindInsidePoint()
        {
            var extent = CalculateExtent();
            var y = (extent.MinY + extent.MaxY) / 2;
            var crossings = CrossingsAt(y).OrderBy(x => x).ToList();
            return new Point3D((crossings[0] + crossings[1]) / 2, y);
        }

        /// <summary>
        /// Even-odd rule: a ray towards +X crosses the closed outline an odd number of times.
        /// </summary>
        public bool Contains(Point3D insidePoint)
        {
            return CrossingsAt(insidePoint.Y).Count(x => x > insidePoint.X) % 2 == 1;
        }

        public bool Contains(Polyline other)
        {
            return other.Points.All(Contains);
        }

        /// <summary>
        /// Appends the other line's points; a first point that repeats this line's last is kept once.
        /// </summary>
        public void AddPolyline(Polyline other)
        {
            Points = this.Concat(other, true, Tolerance).Points;
        }

        public bool ConnectedWith(Polyline other)
        {
            return ConnectedAtFirstPointWith(other) || ConnectedAtLastPointWith(other);
        }

        public bool ConnectedAtFirstPointWith(Polyline other)
        {
            return IsEndOf(this[0], other);
        }

        public bool ConnectedAtLastPointWith(Polyline other)
        {
            return IsEndOf(this[Count - 1], other);
        }

        public Polyline MergeWith(Polyline other)
        {
            if (this[Count - 1].IsNear(other[0], Tolerance))
                return Join(this, other);
            if (this[Count - 1].IsNear(other[other.Count - 1], Tolerance))
                return Join(this, other.CreateReversedCopy());
            if (this[0].IsNear(other[other.Count - 1], Tolerance))
                return Join(other, this);
            if (this[0].IsNear(other[0], Tolerance))
                return Join(other.CreateReversedCopy(), this);
            throw new InvalidOperationException("The polylines do not share an end point.");
        }

        /// <summary>
        /// True when a segment of the other line lies along this line: both its ends and its
        /// middle are on this line.
        /// </summary>
        public bool OverlappingWith(Polyline other)
        {
            for (int i = 0; i < other.Count - 1; i++)
            {
                var middle = other[i] + 0.5 * (other[i + 1] - other[i]);
                if (IsOnLine(other[i]) && IsOnLine(other[i + 1]) && IsOnLine(middle))
                    return true;
            }
            return false;
        }

        private static bool IsEndOf(Point3D point, Polyline other)
        {
            return other.Count > 0 && (point.IsNear(other[0], Tolerance) || point.IsNear(other[other.Count - 1], Tolerance));
        }

        private Polyline Join(Polyline first, Polyline second)
        {
            return new Polyline(first.Concat(second, true, Tolerance).Points, Type) { Shape = Shape };
        }

        private bool IsOnLine(Point3D point)
        {
            for (int i = 0; i < Count - 1; i++)
            {
                var length = this[i].DistanceTo(this[i + 1]);
                if (Math.Abs(this[i].DistanceTo(point) + point.DistanceTo(this[i + 1]) - length) < Tolerance)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The X where the closed outline crosses the horizontal line at y. Segment i runs from
        /// point i to the next, the last one back to the first; its lower end counts as above y
        /// and its upper end not, so a vertex is crossed once.
        /// </summary>
        internal IEnumerable<double> CrossingsAt(double y)
        {
            for (int i = 0; i < Count; i++)
            {
                var p = this[i];
                var q = this[(i + 1) % Count];
                if ((p.Y > y) != (q.Y > y))
                    yield return p.X + (y - p.Y) / (q.Y - p.Y) * (q.X - p.X);
            }
        }
    }

    /// <summary>
    /// Whether a polyline's points describe straight segments or an arc.
    /// </summary>
    public enum PolylineShape
    {
        Line = 0,
        Arc = 1,
    }

    /// <summary>
    /// Role a polyline plays in meshing; None is the zero default for an unassigned line.
    /// </summary>
    public enum PolylineType
    {
        None = 0,
        Waterline = 1,
        PatchSplittingCurve = 2,
        BoundaryCondition = 3,
        PassiveBoundaryCondition = 4,
    }

    public enum PolygonType
    {
        FluidDomain = 0,
        PatchOutline = 1,
    }

    /// <summary>
    /// Kind of edge bounding a mesh patch, matching the waterline and splitting polyline roles.
    /// </summary>
    public enum EdgeType
    {
        WaterlineEdge = 0,
        PatchSplittingEdge = 1,
        FluidDomainSplittingEdge = 2,
    }
}
