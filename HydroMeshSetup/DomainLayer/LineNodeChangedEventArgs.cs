/*
 * Event data for a change to one node of a polyline: the curve, the node index, an optional new
 * position and the change kind. The kind is Unmodified when the caller does not pass one.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;

namespace HydroMeshSetup.DomainLayer
{
    public class LineNodeChangedEventArgs : System.EventArgs
    {
        public LineNodeChangedEventArgs(Polyline curve, int index, Point3D? newPosition, LineNodeChangeType changeType = LineNodeChangeType.Unmodified)
        {
            this.Curve = curve;
            this.Index = index;
            this.NewPosition = newPosition;
            ChangeType = changeType;
        }

        public Polyline Curve { get; }
        public int Index { get; }
        public Point3D? NewPosition { get; }
        public LineNodeChangeType ChangeType { get; }
    }
}
