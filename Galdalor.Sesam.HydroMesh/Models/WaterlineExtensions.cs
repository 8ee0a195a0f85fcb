/*
 * Builds the extra polylines that surround one waterline for meshing: a forward extension ahead of
 * the bow, a copy of the line without repeated end points, a triangle behind a transom, an aft
 * extension and a wake sheet edge. ExtendedPolyline joins the first four in order from front to
 * back. SetWaterline must be called before any property is read, and nothing is cached: each read
 * recomputes the result from the waterline, its paired neighbour and the shared waterline
 * collection. Segment counts come from dividing a length by an average panel length and rounding
 * up.
 */
using System;
using System.Linq;
using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public class WaterlineExtensions : IWaterlineExtensions
    {
        /// <summary>
        /// Both stay null until SetWaterline is called, and every member below reads them.
        /// </summary>
        private IWaterline _waterline;
        private IWaterlines _waterlines;

        public void SetWaterline(IWaterline waterline, IWaterlines waterlines)
        {
            _waterline = waterline;
            _waterlines = waterlines;
        }

        public IPolyline AftExtension { get { return GetAftExtension(); } }

        private double NearTolerance { get { return _waterline.NearTolerance; } }

        private IPolyline GetAftExtension()
        {
            // With a transom triangle the extension continues from the triangle's tip; otherwise
            // it starts at the transom start point.
            Point3D start = HasTransomTriangle ? TriangleAfterTransom[TriangleAfterTransom.Count - 1] : _waterline.TransomStartPoint;
            // The aft end lies half of Extend times ship length behind the effective hull minimum
            // X, for example 0.2 * 0.5 * 100 = 10. With a wake sheet this extra distance is zero.
            double extendedTransomMinX = _waterlines.EffectiveHullMinX - (_waterline.HasWakeSheet ? 0 : _waterlines.Extend * 0.5 * _waterlines.ShipLength);

            var end = new Point3D(extendedTransomMinX, start.Y);
            var average = GetMinimumAveragePanelLength();
            // Example: a length of 10 with an average of 3 gives ceiling(3.33) = 4 segments. A
            // zero length gives 0 segments and an empty polyline.
            int segments = Convert.ToInt32(Math.Ceiling(start.DistanceTo(end) / average));
            return segments < 1
                       ? new Polyline()
                       : GeometryExtension.StraightPolyline(start, end, segments);
        }

        /// <summary>
        /// Unlike AftExtension, this always starts at the transom start point, always adds the
        /// extra length, and measures from the smallest transom start X over all lines.
        /// </summary>
        public IPolyline AftExtension_PreCalc()
        {
            Point3D start = _waterline.TransomStartPoint;
            double extendedTransomMinX = _waterlines.EffectiveHullMinX_PreCalc - (_waterlines.Extend * 0.5 * _waterlines.ShipLength);
            var end = new Point3D(extendedTransomMinX, start.Y);
            double average = GetMinimumAveragePanelLength();
            var segments = Convert.ToInt32(Math.Ceiling(start.DistanceTo(end) / average));
            return segments < 1
                       ? new Polyline()
                       : GeometryExtension.StraightPolyline(start, end, segments);
        }

        public IPolyline ForwardExtension { get { return GetForwardExtension(); } }

        private IPolyline GetForwardExtension()
        {
            Polyline extension = new Polyline();
            // The forward end lies half of Extend times ship length ahead of the effective hull
            // maximum, at the Y of the waterline's first point. The result runs from this end back
            // to that first point.
            var end = new Point3D(_waterlines.ShipLength * _waterlines.Extend * 0.5 + _waterlines.EffectiveHullMaxX, _waterline[0].Y);
            double length = end.DistanceTo(_waterline[0]);
            if (length <= Constants.MATH_EPSILON)
            {
                return extension;
            }

            double averagelength = GetMinimumAveragePanelLength();
            // A gap of at most one panel becomes a single segment made of just the two end points.
            if (length <= averagelength)
            {
                extension.Add(new Point3D(end.AsGeometryPoint3d()));
                extension.Add(new Point3D(_waterline[0].AsGeometryPoint3d()));
                return extension;
            }

            return GeometryExtension.StraightPolyline(end, _waterline[0], Convert.ToInt32(Math.Ceiling(length / averagelength)));
        }

        private double GetMinimumAveragePanelLength()
        {
            // The paired neighbour is the next line for port and the previous line for starboard,
            // the same pairing that PairedWaterlineAroundHull uses.
            IWaterline otherWaterline = _waterline.Orientation == WaterlineOrientation.Port ? _waterline.NextWaterline : _waterline.PreviousWaterline;
            // With no neighbour, 1e10 makes this line's own average the result.
            return Math.Min(_waterline.AveragePanelLength, otherWaterline != null ? otherWaterline.AveragePanelLength : 1e10);
        }

        public bool HasTransomTriangle { get { return _waterline.HasTransom && !_waterline.HasWakeSheet; } }

        public IPolyline TriangleAfterTransom { get { return GetTriangleAfterTransom(); } }

        private IPolyline GetTriangleAfterTransom()
        {
            if (!HasTransomTriangle)
            {
                return new Polyline();
            }

            // A starboard line ends at the last point of its paired line's triangle, so both sides
            // share one tip. It is divided using its own panel length, not the minimum.
            if (_waterline.Orientation == WaterlineOrientation.Starboard)
            {
                var end = PairedWaterlineAroundHull.Extensions.TriangleAfterTransom.Points.Last();
                double numbersOfPanels = Math.Ceiling(_waterline.TransomStartPoint.DistanceTo(end) / _waterline.AveragePanelLength);
                return GeometryExtension.StraightPolyline(_waterline.TransomStartPoint, end, Convert.ToInt32(numbersOfPanels));
            }

            // For a port line with a neighbour, the tip lies halfway in Y between the two transom
            // start points and TriangleDeltaX behind the smaller X. Example: (10, 2) and (12, -2)
            // give triDeltaY 2 and tipY 0.
            if (_waterline.NextWaterline != null)
            {
                var p1 = _waterline.TransomStartPoint;
                var p2 = PairedWaterlineAroundHull.TransomStartPoint;

                var triDeltaY = Math.Abs(p2.Y - p1.Y) / 2;
                var triDeltaX = TriangleDeltaX(triDeltaY);

                var tipX = Math.Min(p1.X, p2.X) - triDeltaX;
                var tipY = Math.Min(p1.Y, p2.Y) + triDeltaY;

                var end = new Point3D(tipX, tipY);

                double numbersOfPanels = Math.Ceiling(p1.DistanceTo(end) / _waterline.AveragePanelLength);

                return GeometryExtension.StraightPolyline(p1, end, Convert.ToInt32(numbersOfPanels));
            }
            else
            {
                var start = _waterline.TransomStartPoint;

                // With no neighbour, the tip lies at the Y of the first point, using the full Y
                // distance.
                var triDeltaY = Math.Abs(start.Y - _waterline.FirstPoint.Y);
                var triDeltaX = TriangleDeltaX(triDeltaY);

                var end = new Point3D(start.X - triDeltaX, _waterline.FirstPoint.Y);

                double numbersOfPanels = Math.Ceiling(start.DistanceTo(end) / _waterline.AveragePanelLength);

                return GeometryExtension.StraightPolyline(start, end, Convert.ToInt32(numbersOfPanels));
            }
        }

        /// <summary>
        /// Returns the X leg that, together with deltaY, gives a hypotenuse of one panel length,
        /// truncated to 9 decimals, but never less than 2 * deltaY. Example: a panel length of 10
        /// and a deltaY of 3 give sqrt(91) = 9.539; a panel length of 5 and a deltaY of 3 give 6.
        /// </summary>
        private double TriangleDeltaX(double deltaY)
        {
            if (_waterline.AveragePanelLength <= deltaY)
            {
                return 2 * deltaY;
            }

            return Math.Max(Math.Floor(
                        Math.Sqrt(_waterline.AveragePanelLength * _waterline.AveragePanelLength - deltaY * deltaY) * 1e9) / 1e9, 2 * deltaY);
        }

        public IPolyline WakeSheetEdge { get { return GetWakeSheetEdge(); } }

        private Polyline GetWakeSheetEdge()
        {
            Point3D end;
            // A starboard line runs toward the previous line's transom start point and a port line
            // toward the next line's. With no neighbour, the edge ends at the transom start X and
            // the first point's Y.
            if (_waterline.Orientation != WaterlineOrientation.Port)
            {
                var previousWaterline = _waterline.PreviousWaterline;
                end = previousWaterline == null ? new Point3D(_waterline.TransomStartPoint.X, _waterline[0].Y) : previousWaterline.TransomStartPoint;
            }
            else
            {
                var nextWaterline = _waterline.NextWaterline;
                end = nextWaterline == null ? new Point3D(_waterline.TransomStartPoint.X, _waterline[0].Y) : nextWaterline.TransomStartPoint;
            }

            return GeometryExtension.StraightPolyline(_waterline.TransomStartPoint, end, _waterline.WakeSheetPanelCount);
        }

        public IPolyline ExtendedPolyline { get { return ForwardExtension.Concat(SubLineWithoutTransom, true, 1e-5).Concat(TriangleAfterTransom, true, 1e-5).Concat(AftExtension, true, 1e-5); } }

        public IPolyline SubLineWithoutTransom { get { return GetSubLineWithoutTransom(); } }

        private Polyline GetSubLineWithoutTransom()
        {
            var ret = new Polyline();

            int i;
            // Walks back from the end while a point is near the one before it (tolerance 1e-5), so
            // a run of near-equal trailing points keeps only its first. An empty waterline leaves
            // i at -1 and yields an empty polyline.
            for (i = _waterline.Count - 1; i > 0 && GeometryExtension.IsNear(_waterline[i], _waterline[i - 1], 1e-5, true, false, false); i--) { }
            for (var j = 0; j <= i; ++j)
            {
                ret.Add(new Point3D(_waterline[j].AsGeometryPoint3d()));
            }

            return ret;
        }

        public bool HasMissingPanelAtStern { get { return CheckMissingPanelAtStern(); } }

        private bool CheckMissingPanelAtStern()
        {
            // With no paired line, a panel is missing when the last point is not near the first
            // point.
            if (PairedWaterlineAroundHull == null)
                return !LastPoint.IsNear(_waterline.Points[0], NearTolerance, false, true, false);
            if (LastPoint.IsNear(PairedLineLastPoint, NearTolerance, false, false, false))
            {
                return false;
            }
            // If the last point lies further forward than the paired line's last point, this line
            // is missing the panel. If it lies further aft, it is not. If the X values are exactly
            // equal without being near, only the starboard line counts as missing it.
            if (LastPoint.X > PairedLineLastPoint.X)
            {
                return true;
            }
            if (LastPoint.X < PairedLineLastPoint.X)
            {
                return false;
            }
            return _waterline.Orientation == WaterlineOrientation.Starboard;
        }

        private Point3D LastPoint { get { return _waterline.Points[_waterline.Points.Count - 1]; } }
        private Point3D PairedLineLastPoint
        {
            get
            {
                return PairedWaterlineAroundHull.Points[PairedWaterlineAroundHull.Points.Count - 1];
            }
        }

        public bool MissingPanelAtSternAsTransom { get { return CheckMissingPanelAtSternAsTransom(); } }

        private bool CheckMissingPanelAtSternAsTransom()
        {
            if (HasMissingPanelAtStern == false)
                return false;
            if (PairedWaterlineAroundHull == null)
                return true;
            // The gap counts as a transom when it spans more in Y than in X.
            return Math.Abs(LastPoint.X - PairedLineLastPoint.X) < Math.Abs(LastPoint.Y - PairedLineLastPoint.Y);
        }

        private IWaterline PairedWaterlineAroundHull
        {
            get
            {
                return _waterline.Orientation != WaterlineOrientation.Port ? _waterline.PreviousWaterline : _waterline.NextWaterline;
            }
        }
    }
}
