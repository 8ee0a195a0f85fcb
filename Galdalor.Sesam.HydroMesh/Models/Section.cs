/*
 * A station stores its points in the list it was given and judges wet and dry against its own
 * Zlevel, with a 1e-9 tolerance so that a point on the level counts as both. Split walks the
 * points in order and adds the crossing point wherever two neighbours lie strictly on opposite
 * sides of the level. It gathers the runs on the wanted side, and the wet, dry and length queries
 * build on it. Resample redistributes points by arc length with geometric panel growth. Every
 * derived section goes through Copy, which keeps name, orientation, level and load case but not
 * the Aft and Fwd links.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Solvers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// One station of a section patch: an ordered list of hull points. Wet is at or below Zlevel.
    /// </summary>
    public class Section : ISection
    {
        private const double LevelTolerance = 1e-9;
        private readonly List<Point3D> points;

        public Section(string name, WetCondition wetCondition, Orientation orientation, List<Point3D> points)
        {
            Name = name;
            WetCondition = wetCondition;
            Orientation = orientation;
            // The list is kept, not copied: Points, the indexer and the editing methods change the
            // caller's list too.
            this.points = points;
        }

        public string Name { get; }
        public WetCondition WetCondition { get; private set; }
        public Orientation Orientation { get; }
        public int Lcno { get; set; }
        public double Zlevel { get; set; }
        public ISection AftSection { get; set; }
        public ISection FwdSection { get; private set; }
        public int NumberOfPoints => points.Count;
        public bool IsAllDry => points.All(x => x.Z >= Zlevel - LevelTolerance);
        public bool IsAllWet => points.All(x => x.Z <= Zlevel + LevelTolerance);
        public IList<Point3D> Points => points;
        public Point3D this[int index] { get => points[index]; set => points[index] = value; }
        /// <summary>
        /// Strict comparisons without the tolerance; with no such point these give
        /// default(Point3D).
        /// </summary>
        public Point3D FirstSubmergedPoint => points.FirstOrDefault(x => x.Z < Zlevel);
        public Point3D LastDryPoint => points.LastOrDefault(x => x.Z > Zlevel);

        public void SetFwdSection(ISection fwdSection)
        {
            FwdSection = fwdSection;
            // Sets the back link too, so the two sections point at each other.
            if (fwdSection != null) fwdSection.AftSection = this;
        }

        /// <summary>
        /// The first crossing of z = Zlevel along the points, null if there is none.
        /// </summary>
        public Point3D? GetWaterlinePoint()
        {
            // Goes segment by segment from the first point; fewer than two points give null.
            for (int i = 1; i < points.Count; i++)
            {
                var point = points[i - 1].GetWaterlinePoint(points[i], Zlevel);
                if (point != null) return point;
            }
            return null;
        }

        public ISection InterpolateWithRatio(int numberOfPoints, double ratio)
        {
            return Copy(WetCondition, Resample(points, numberOfPoints, ratio));
        }

        public ISection Interpolate(int numberOfPoints) { return InterpolateWithRatio(numberOfPoints, 1); }
        public void AddPoint(Point3D point) { points.Add(point); }
        public void ReversePoints() { points.Reverse(); }
        public void InsertPoint(int index, Point3D point) { points.Insert(index, point); }
        public ISection Clone() { return Clone(WetCondition); }
        /// <summary>
        /// The points are rebuilt into a new list, so editing the clone's list leaves this
        /// section's alone.
        /// </summary>
        public ISection Clone(WetCondition wetCondition) { return Copy(wetCondition, points.Select(x => new Point3D(x.AsGeometryPoint3d())).ToList()); }

        public void RemoveClosedPoints()
        {
            // Clear and AddRange keep the same list object, which Points hands out and a caller
            // may share.
            var kept = points.RemoveDuplicatePoints();
            points.Clear();
            points.AddRange(kept);
        }

        public List<ISection> GetDrySection(out bool newPatch) { return Split(WetCondition.TotallyDry, out newPatch); }
        public List<ISection> GetWetSection(out bool newPatch) { return Split(WetCondition.TotallySubmerged, out newPatch); }

        /// <summary>
        /// The longest wet (submerged) or dry part; any other condition gives the whole length.
        /// </summary>
        public double MaxSectionLength(WetCondition wetCondition)
        {
            if (wetCondition != WetCondition.TotallySubmerged && wetCondition != WetCondition.TotallyDry)
                return new Polyline(points).Length();
            var parts = Split(wetCondition, out _);
            // No part on the wanted side gives 0.
            return parts.Count == 0 ? 0 : parts.Max(x => new Polyline(x.Points.ToList()).Length());
        }

        public IEnumerator<Point3D> GetEnumerator() => points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The runs of points on the wanted side of the level, cut where the section crosses it;
        /// newPatch is true when there is more than one run.
        /// </summary>
        private List<ISection> Split(WetCondition wetCondition, out bool newPatch)
        {
            var wet = wetCondition == WetCondition.TotallySubmerged;
            var parts = new List<ISection>();
            List<Point3D> run = null;
            for (int i = 0; i < points.Count; i++)
            {
                var point = points[i];
                // A negative product means strictly opposite sides; a point exactly on the level
                // makes it zero, so no extra crossing is added next to it.
                if (i > 0 && (points[i - 1].Z - Zlevel) * (point.Z - Zlevel) < 0)
                {
                    var crossing = points[i - 1].GetWaterlinePoint(point, Zlevel);
                    // A crossing either ends the current run, when the previous point was inside,
                    // or starts one before the first inside point.
                    if (run != null) run.Add(crossing);
                    else run = new List<Point3D> { crossing };
                }
                var inside = wet ? point.Z <= Zlevel + LevelTolerance : point.Z >= Zlevel - LevelTolerance;
                if (inside)
                {
                    run ??= new List<Point3D>();
                    run.Add(new Point3D(point.AsGeometryPoint3d()));
                    continue;
                }
                // Runs of a single point are dropped. With Zlevel 0 and z = 1, -1, 1, a wet split
                // gives one part: a crossing, the point at -1, then another crossing.
                if (run != null && run.Count > 1) parts.Add(Copy(wetCondition, run));
                run = null;
            }
            if (run != null && run.Count > 1) parts.Add(Copy(wetCondition, run));
            newPatch = parts.Count > 1;
            return parts;
        }

        private Section Copy(WetCondition wetCondition, List<Point3D> newPoints)
        {
            return new Section(Name, wetCondition, Orientation, newPoints) { Zlevel = Zlevel, Lcno = Lcno };
        }

        /// <summary>
        /// Count points along the polyline by arc length; the panels grow geometrically so that
        /// the last is ratio times the first. The end points are copied as they are.
        /// </summary>
        internal static List<Point3D> Resample(IList<Point3D> line, int count, double ratio)
        {
            // A one-point line gives count copies of that point.
            if (line.Count < 2)
                return Enumerable.Range(0, count).Select(x => new Point3D(line[0].AsGeometryPoint3d())).ToList();
            if (count < 2)
                return new List<Point3D> { new Point3D(line[0].AsGeometryPoint3d()) };
            // growth^(count-2) = ratio, so the last panel is ratio times the first: count 4 and
            // ratio 4 give growth 2, panels 1, 2, 4 and fractions 0, 1/7, 3/7, 1. A ratio of 0 or
            // less, or two points, gives even spacing.
            var growth = count > 2 && ratio > 0 ? Math.Pow(ratio, 1.0 / (count - 2)) : 1;
            var sums = new List<double> { 0 };
            for (int i = 0; i < count - 1; i++)
                sums.Add(sums[i] + Math.Pow(growth, i));
            // Dividing by the total makes the fractions run from 0 to 1 along the line.
            return LinearSplineInterpolator.PointsAt(line.ToList(), sums.Select(x => x / sums[count - 1]).ToList());
        }
    }
}
