using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// A piece of the plane that the curves enclose: its outline counterclockwise, the outlines
    /// of the islands in it, and which outline points are junctions of three or more curves.
    /// </summary>
    internal class SurfaceRegion
    {
        public SurfaceRegion(List<Point3D> outline, List<bool> junctions)
        {
            Outline = new Polyline(outline);
            Junctions = junctions;
        }

        public Polyline Outline { get; }
        public List<bool> Junctions { get; }
        public List<Polyline> Holes { get; } = new List<Polyline>();

        public bool Contains(Point3D point)
        {
            return Outline.Contains(point) && !Holes.Any(h => h.Contains(point));
        }

        /// <summary>
        /// The middle of the widest span inside the region on one of a few horizontal lines.
        /// </summary>
        public Point3D InsidePoint()
        {
            var extent = Outline.CalculateExtent();
            var rings = new[] { Outline }.Concat(Holes).ToList();
            foreach (var fraction in new[] { 0.5, 0.3, 0.7, 0.1, 0.9 })
            {
                var y = extent.MinY + fraction * (extent.MaxY - extent.MinY);
                var xs = rings.SelectMany(ring => ring.CrossingsAt(y)).OrderBy(x => x).ToList();
                var best = -1;
                for (int i = 0; i + 1 < xs.Count; i += 2)
                    if (best < 0 || xs[i + 1] - xs[i] > xs[best + 1] - xs[best])
                        best = i;
                if (best >= 0 && xs[best + 1] - xs[best] > 0)
                    return new Point3D((xs[best] + xs[best + 1]) / 2, y, Outline[0].Z);
            }
            return Outline[0];
        }

        /// <summary>
        /// Splits the curves where they cross or touch, drops the pieces that end loose and
        /// returns the enclosed faces. Points closer than tolerance are one point.
        /// </summary>
        public static List<SurfaceRegion> Find(IEnumerable<IList<Point3D>> curves, double tolerance)
        {
            var segments = new List<Point3D[]>();
            foreach (var curve in curves)
                for (int i = 0; i + 1 < curve.Count; i++)
                    if (Distance(curve[i], curve[i + 1]) > tolerance)
                        segments.Add(new[] { curve[i], curve[i + 1] });
            var cuts = segments.Select(_ => new List<double> { 0, 1 }).ToList();
            for (int i = 0; i < segments.Count; i++)
                for (int j = i + 1; j < segments.Count; j++)
                    Intersect(segments[i], segments[j], cuts[i], cuts[j], tolerance);

            var nodes = new List<Point3D>();
            var neighbours = new List<HashSet<int>>();
            int NodeAt(Point3D point)
            {
                for (int k = 0; k < nodes.Count; k++)
                    if (Distance(nodes[k], point) < tolerance)
                        return k;
                nodes.Add(point);
                neighbours.Add(new HashSet<int>());
                return nodes.Count - 1;
            }
            for (int i = 0; i < segments.Count; i++)
            {
                var a = segments[i][0];
                var d = segments[i][1] - a;
                var previous = -1;
                foreach (var t in cuts[i].Distinct().OrderBy(t => t))
                {
                    var node = NodeAt(new Point3D(a.X + t * d.X, a.Y + t * d.Y, a.Z + t * d.Z));
                    if (previous >= 0 && previous != node)
                    {
                        neighbours[previous].Add(node);
                        neighbours[node].Add(previous);
                    }
                    previous = node;
                }
            }
            // Loose ends bound nothing.
            var loose = new Queue<int>(Enumerable.Range(0, nodes.Count).Where(n => neighbours[n].Count == 1));
            while (loose.Count > 0)
            {
                var n = loose.Dequeue();
                foreach (var m in neighbours[n].ToList())
                {
                    neighbours[m].Remove(n);
                    if (neighbours[m].Count == 1)
                        loose.Enqueue(m);
                }
                neighbours[n].Clear();
            }

            // Each face lies left of its half-edges; at a node the walk turns to the next edge
            // clockwise from the one it came along.
            var sorted = neighbours.Select((set, n) => set.OrderBy(m => Math.Atan2(nodes[m].Y - nodes[n].Y, nodes[m].X - nodes[n].X)).ToList()).ToList();
            var visited = new HashSet<(int, int)>();
            var faces = new List<SurfaceRegion>();
            var islands = new List<Polyline>();
            for (int start = 0; start < nodes.Count; start++)
                foreach (var next in sorted[start])
                {
                    if (visited.Contains((start, next)))
                        continue;
                    var cycle = new List<int>();
                    int u = start, v = next;
                    while (visited.Add((u, v)))
                    {
                        cycle.Add(u);
                        var around = sorted[v];
                        var w = around[(around.IndexOf(u) + around.Count - 1) % around.Count];
                        u = v;
                        v = w;
                    }
                    var points = cycle.Select(n => nodes[n]).ToList();
                    if (Area(points) > 0)
                        faces.Add(new SurfaceRegion(points, cycle.Select(n => sorted[n].Count > 2).ToList()));
                    else
                        islands.Add(new Polyline(points));
                }
            // The outline of a separate group of curves is an island in the face around it; the
            // outline of the group a face belongs to meets it at a node.
            foreach (var island in islands)
            {
                var around = faces.Where(f => !f.Outline.Points.Contains(island[0]) && f.Outline.Contains(island[0])).OrderBy(f => Area(f.Outline.Points)).FirstOrDefault();
                around?.Holes.Add(island);
            }
            return faces;
        }

        public static double Area(IList<Point3D> points)
        {
            var area = 0.0;
            for (int i = 0; i < points.Count; i++)
            {
                var p = points[i];
                var q = points[(i + 1) % points.Count];
                area += p.X * q.Y - q.X * p.Y;
            }
            return area / 2;
        }

        public static double Distance(Point3D p, Point3D q)
        {
            return Math.Sqrt((p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y));
        }

        /// <summary>
        /// The parameter of the point of segment s nearest to point.
        /// </summary>
        public static double Project(Point3D[] s, Point3D point)
        {
            var dx = s[1].X - s[0].X;
            var dy = s[1].Y - s[0].Y;
            var t = ((point.X - s[0].X) * dx + (point.Y - s[0].Y) * dy) / (dx * dx + dy * dy);
            return Math.Max(0, Math.Min(1, t));
        }

        public static Point3D At(Point3D[] s, double t)
        {
            return new Point3D(s[0].X + t * (s[1].X - s[0].X), s[0].Y + t * (s[1].Y - s[0].Y), s[0].Z + t * (s[1].Z - s[0].Z));
        }

        // Ends that lie on the other segment cut it there; a crossing inside both cuts both.
        static void Intersect(Point3D[] s1, Point3D[] s2, List<double> cuts1, List<double> cuts2, double tolerance)
        {
            foreach (var end in s2)
            {
                var t = Project(s1, end);
                if (Distance(At(s1, t), end) < tolerance)
                    cuts1.Add(t);
            }
            foreach (var end in s1)
            {
                var t = Project(s2, end);
                if (Distance(At(s2, t), end) < tolerance)
                    cuts2.Add(t);
            }
            var r = s1[1] - s1[0];
            var s = s2[1] - s2[0];
            var cross = r.X * s.Y - r.Y * s.X;
            if (Math.Abs(cross) < 1e-12 * r.Length * s.Length)
                return;
            var qx = s2[0].X - s1[0].X;
            var qy = s2[0].Y - s1[0].Y;
            var t1 = (qx * s.Y - qy * s.X) / cross;
            var t2 = (qx * r.Y - qy * r.X) / cross;
            if (t1 > 0 && t1 < 1 && t2 > 0 && t2 < 1)
            {
                cuts1.Add(t1);
                cuts2.Add(t2);
            }
        }
    }
}
