/*
 * Declares a section: an enumerable, indexable point list linked to its aft and forward
 * neighbours. It offers wet and dry queries, interpolation to a given point count, cloning, and
 * splitting into dry or wet parts.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface ISection : IElementBase, IEnumerable<Point3D>
    {
        /// <summary>
        /// The forward link is set only through this method, while AftSection has a public setter.
        /// </summary>
        void SetFwdSection(ISection fwdSection);
        ISection AftSection { get; set; }
        ISection FwdSection { get; }
        Point3D? GetWaterlinePoint();
        int NumberOfPoints { get; }
        bool IsAllDry { get; }
        bool IsAllWet { get; }
        IList<Point3D> Points { get; }
        Point3D this[int index] { get; set; }
        ISection InterpolateWithRatio(int numberOfPoints, double ratio);
        ISection Interpolate(int numberOfPoints);
        void AddPoint(Point3D point);
        void ReversePoints();
        void InsertPoint(int index, Point3D point);
        ISection Clone();
        ISection Clone(WetCondition wetCondition);
        void RemoveClosedPoints();
        List<ISection> GetDrySection(out bool newPatch);
        List<ISection> GetWetSection(out bool newPatch);
        double MaxSectionLength(WetCondition wetCondition);
        Point3D FirstSubmergedPoint { get; }
        Point3D LastDryPoint { get; }
    }
}
