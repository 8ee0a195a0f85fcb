using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// One station of a section patch: an ordered list of hull points.
    /// </summary>
    public class Section : ISection
    {
        private readonly List<Point3D> points;

        public Section(string name, WetCondition wetCondition, Orientation orientation, List<Point3D> points)
        {
            Name = name;
            WetCondition = wetCondition;
            Orientation = orientation;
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
        public bool IsAllDry => throw new NotImplementedException();
        public bool IsAllWet => throw new NotImplementedException();
        public IList<Point3D> Points => points;
        public Point3D this[int index] { get => points[index]; set => points[index] = value; }
        public Point3D FirstSubmergedPoint => throw new NotImplementedException();
        public Point3D LastDryPoint => throw new NotImplementedException();

        public void SetFwdSection(ISection fwdSection) { throw new NotImplementedException(); }
        public Point3D? GetWaterlinePoint() { throw new NotImplementedException(); }
        public ISection InterpolateWithRatio(int numberOfPoints, double ratio) { throw new NotImplementedException(); }
        public ISection Interpolate(int numberOfPoints) { throw new NotImplementedException(); }
        public void AddPoint(Point3D point) { points.Add(point); }
        public void ReversePoints() { points.Reverse(); }
        public void InsertPoint(int index, Point3D point) { points.Insert(index, point); }
        public ISection Clone() { throw new NotImplementedException(); }
        public ISection Clone(WetCondition wetCondition) { throw new NotImplementedException(); }
        public void RemoveClosedPoints() { throw new NotImplementedException(); }
        public List<ISection> GetDrySection(out bool newPatch) { throw new NotImplementedException(); }
        public List<ISection> GetWetSection(out bool newPatch) { throw new NotImplementedException(); }
        public double MaxSectionLength(WetCondition wetCondition) { throw new NotImplementedException(); }
        public IEnumerator<Point3D> GetEnumerator() => points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
