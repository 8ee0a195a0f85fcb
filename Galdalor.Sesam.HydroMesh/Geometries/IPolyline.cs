/*
 * Declares the polyline contract that Polyline implements: a point list with type and shape tags,
 * length and extent queries, X-Y orientation and containment tests, and ways to join and merge
 * lines at shared end points.
 */
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    public interface IPolyline
    {
        PolylineType Type { get; set; }
        PolylineShape Shape { get; }
        int Count { get; }
        List<Point3D> Points { get; }
        Point3D this[int index] { get; set; }

        void Add(Point3D point);
        double Length();
        Rectangle CalculateExtent();
        void Redirect(bool isClockwise);
        void Reverse();
        Polyline CreateReversedCopy();
        bool IsClockwise();
        Point3D FindInsidePoint();
        bool Contains(Point3D insidePoint);
        bool Contains(Polyline other);
        void AddPolyline(Polyline other);
        bool ConnectedWith(Polyline other);
        bool ConnectedAtFirstPointWith(Polyline other);
        bool ConnectedAtLastPointWith(Polyline other);
        /// <summary>
        /// Polyline merges at whichever pair of end points lies within its tolerance, and throws
        /// when no pair does.
        /// </summary>
        Polyline MergeWith(Polyline other);
        bool OverlappingWith(Polyline other);
    }
}
