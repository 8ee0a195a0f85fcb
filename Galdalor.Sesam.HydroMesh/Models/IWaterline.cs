using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{

    /// <summary>
    /// Kind of edit applied to a node of a polyline.
    /// </summary>
    public enum LineNodeChangeType
    {
        Modify,
        Delete,
        Insert,
        Append,
        Unmodified
    }

    /// <summary>
    /// Here is the position of the waterline.
    /// </summary>
    public enum WaterlineOrientation
    {
        /// <summary>
        /// Values match Orientation.PortSide and StarboardSide, so a cast keeps the side.
        /// </summary>
        Port = 1,
        Starboard = -1,
    }

    public enum WetCondition
    {
        /// <summary>
        /// None is -1 so it cannot clash with TotallySubmerged at 0.
        /// </summary>
        None = -1,
        TotallySubmerged = 0,
        PartiallyWet = 1,
        TotallyDry = 2,
        // PartiallyWetNotContributingToWaterline is PartiallyWet but has no effctive waterline contribution.
        // In normal case, PartiallyWetNotContributingToWaterline will be converted to TotallyDry, 
        // However for inspection purpose, we have to split it out.
        PartiallyWetNotContributingToWaterline = PartiallyWet + 9,
    }
    public interface IWaterline : IPolyline
    {
        Point3D FirstPoint { get; }

        Point3D LastPoint { get; }

        /// <summary>
        /// Input waterline is forward first: starts from X = ship length, and ends at X=0.
        /// Output waterline should always be starts from X = 0, and ends at X=ship length.
        /// If input waterline is forward first, we should reverse it.
        /// </summary>
        bool ForwardFirst { get; }

        WaterlineOrientation Orientation { get; }

        double WaterlineLength { get; }

        double AveragePanelLength { get;  }

        bool HasTransom { get; }

        /// <summary>
        /// Distance between the final two points of the line.
        /// </summary>
        double Last2PointDistance { get; }

        /// <summary>
        /// PreviousWaterline has no setter; assign it through SetPreviousWaterline.
        /// </summary>
        IWaterline PreviousWaterline { get; }
        IWaterline NextWaterline { set; get; }

        double EffectiveHullMaxX { get; }

        double EffectiveHullMinX { get; }

        /// <summary>
        /// the polyline object with extensions(Bow, Stern, Wake, Up).
        /// </summary>
		IPolyline PolylineForMeshing { get; }

        int RectangularYCount { get; }

        IPolyline ExtendedPolyline { get; }
        IPolyline AftExtension { get; }

        void SetPreviousWaterline(IWaterline previousWaterline);

        /// <summary>
        /// When true, WakeSheetPanelCount and WakeSheetEdge describe the wake sheet behind the
        /// transom.
        /// </summary>
        bool HasWakeSheet { get; }

        int WakeSheetPanelCount { get; }

        IWaterline Clone();

        void HandleVerticalSegments();

        // if input waterline is forward first, we should reverse it, and we swapped transom.
        // However, transom is a polyline with level direction from bow to stern. it cannot be swapped.
        // The result is that the last section of the inverted waterline has vertical segments at the bow.
        // We cannot add vertical segment extension at bow, or the mesher will fail.
        // Therefore, we need to reverse this section back to the way as its transom

        IPolyline WakeSheetEdge { get; }

        Point3D TransomStartPoint { get; }

        /// <summary>
        /// For Flags, means hull form near bow panels.
        /// </summary>
        int ArcPanelCountAtBow { get; }

        /// <summary>
        /// For Flags, means hull form near stern panels.
        /// </summary>
        int ArcPanelCountAtStern { get; }

        /// <summary>
        /// ArcStartIndex and ArcEndIndex bound the arc panels counted by ArcPanelCountAtBow and
        /// ArcPanelCountAtStern.
        /// </summary>
        int ArcStartIndex { get; }

		int ArcEndIndex { get; }

        bool MissingPanelAtSternAsTransom { get; }

        void CloseSmallGaps();

        void AppendPoints(List<Point3D> points);

        IWaterlineExtensions Extensions { get; }

        double NearTolerance { get; }

        bool CheckHasTransom();

        double MeshSize { get; }

        /// <summary>
        /// Joins several waterlines into one.
        /// </summary>
        IWaterline ConcatenateWaterlines(List<IWaterline> lines);
    }
}
