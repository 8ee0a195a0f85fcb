/*
 * Holds one hull waterline as an ordered point list and derives the panel counts used to mesh
 * around it. Each line is linked both ways through PreviousWaterline and NextWaterline.
 * Orientation decides which neighbour is paired around the hull and which between hulls: a port
 * line pairs around the hull with its next line, and a starboard line with its previous line.
 * Shared settings come from IWaterlines, and the transom, triangle and extension sub-lines come
 * from IWaterlineExtensions, which the constructor binds to this line. Geometry clean-up
 * (CloseSmallGaps, HandleVerticalSegments, ConcatenateWaterlines) edits Points in place and should
 * run before the panel-count properties, which recompute on every read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Galdalor.Sesam.HydroMesh.Geometries;
using GALDALOR.Sesam.Commons.Geometry;

namespace Galdalor.Sesam.HydroMesh.Models;

[ExcludeFromCodeCoverage]
public class Waterline : Polyline, IWaterline
{
    /// <summary>
    /// Constructor value for the minimum wake panel count, kept so a clone built without shared
    /// settings still resolves the same count.
    /// </summary>
    private readonly int? _minWakePanelCount;
    private IWaterlines _waterlines;
    private IWaterlineExtensions _extensions;
    public double NearTolerance => 0.001;

    private int PanelCount => Points.Count - 1;

    public Point3D FirstPoint => Points.First();

    public Point3D LastPoint => Points.Last();

    /// <summary>
    /// True when the first point's X is at least the last point's X; equal X values also count as
    /// true.
    /// </summary>
    public bool ForwardFirst => this[0].X >= this[Count - 1].X;

    /// <summary>
    /// Shared settings take precedence, then the constructor value, then 5; a negative result is
    /// read elsewhere as a fixed wake panel count.
    /// </summary>
    private int MinWakePanelCount => _waterlines?.MinWakePanelCount ?? _minWakePanelCount ?? 5;

    private int MinRectangularPanelCount => _waterlines?.MinRectangularPanelCount ?? 5;

    public WaterlineOrientation Orientation { get; private set; }

    public double WaterlineLength => Math.Abs(FirstPoint.X - LastPoint.X);

    public double AveragePanelLength => this.AveragePanelSize();

    public double EffectiveHullMaxX => Points.Max(x => x.X);

    /// <summary>
    /// Without a transom triangle this is the X of the last point before the transom; otherwise it
    /// is the X of the triangle's final point.
    /// </summary>
    public double EffectiveHullMinX => !_extensions.HasTransomTriangle ? TransomStartPoint.X : _extensions.TriangleAfterTransom[_extensions.TriangleAfterTransom.Count - 1].X;

    public IWaterline PreviousWaterline { get; private set; }

    public IWaterline NextWaterline { get; set; }

    public IWaterlineExtensions Extensions => _extensions;

    public IPolyline AftExtension => _extensions.AftExtension;

    public bool HasTransom
    {
        get
        {
            // A line without its own transom still reports one when its around-hull pair has one,
            // so both sides of the stern agree.
            if (!CheckHasTransom())
            {
                return PairedWaterlineAroundHull?.CheckHasTransom() ?? false;
            }

            return true;
        }
    }

    /// <summary>
    /// The stern counts as a transom when the last two points share X within NearTolerance, or when
    /// the extensions mark a missing stern panel as a transom; the line needs at least two points.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]

    public bool CheckHasTransom() =>
         this.Points.Last().IsNear(this.Points[Points.Count - 2], NearTolerance, true)
         ||
         MissingPanelAtSternAsTransom;

    public bool MissingPanelAtSternAsTransom => _extensions.MissingPanelAtSternAsTransom;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void CloseSmallGaps()
    {
        // Only port lines close gaps, and they act on their around-hull pair too, so the starboard
        // side does nothing to avoid doing the work twice.
        if (this.Orientation == WaterlineOrientation.Starboard) return;
        if (PairedWaterlineAroundHull == null)
        {
            // With no pair, a line whose ends share X gets its last point moved to the first
            // point's Y, keeping the last point's X, so the outline closes.
            if (Points[0].IsNear(Points[Points.Count - 1], NearTolerance, onlyX: true))
            {
                this.MoveLastPointTo(new Point3D(Points[Points.Count - 1].X, Points[0].Y));
            }
            return;
        }

        // Ends that lie within tolerance of the pair's ends are snapped onto them exactly, so both
        // lines share identical vertices.
        if (PairedWaterlineAroundHull.Points[0].IsNear(Points[0], NearTolerance))
        {
            MoveFirstPointTo(PairedWaterlineAroundHull.Points[0]);
        }

        if (PairedWaterlineAroundHull.Points[PairedWaterlineAroundHull.Points.Count - 1].IsNear(Points[Points.Count - 1], NearTolerance))
        {
            MoveLastPointTo(PairedWaterlineAroundHull.Points[PairedWaterlineAroundHull.Points.Count - 1]);
            return;
        }

        // A missing stern panel treated as a transom is left open on purpose, and no bridge is
        // built.
        if (this.MissingPanelAtSternAsTransom) return;
        // The bridge runs from the line whose last point has the larger X over to the other line's
        // last point, and it is appended to that larger-X line, using that line's average panel
        // length.
        var isFrontOfPairedLine = this.Points[this.Points.Count - 1].X > PairedWaterlineAroundHull.Points[PairedWaterlineAroundHull.Points.Count - 1].X;
        var backPoint0 = (isFrontOfPairedLine ? Points[Points.Count - 1] : PairedWaterlineAroundHull.Points[PairedWaterlineAroundHull.Points.Count - 1]);
        var backPoint1 = (isFrontOfPairedLine ? PairedWaterlineAroundHull.Points[PairedWaterlineAroundHull.Points.Count - 1] : Points[Points.Count - 1]);
        var panelSize = isFrontOfPairedLine ? AveragePanelLength : PairedWaterlineAroundHull.AveragePanelLength;
        // For example, a 0.9 gap with 0.4 panels gives ceil(2.25) = 3 bridge panels.
        var panelCount = Convert.ToInt32(Math.Ceiling(LastPoint.DistanceTo(PairedWaterlineAroundHull.LastPoint) / panelSize));
        var extendingLine = GeometryExtension.StraightPolyline(backPoint0, backPoint1, panelCount);
        // The bridge's first point equals the end already on the receiving line, so it is dropped
        // to avoid a duplicate vertex.
        extendingLine.Points.RemoveAt(0);
        if (isFrontOfPairedLine)
        {
            this.AppendPoints(extendingLine.Points);
            return;
        }
        PairedWaterlineAroundHull.AppendPoints(extendingLine.Points);
    }

    public void AppendPoints(List<Point3D> points)
    {
        points.ForEach(x => Points.Add(new Point3D(x.AsGeometryPoint3d())));
    }

    /// <summary>
    /// The point is rebuilt as a new instance rather than stored, so this line does not hold the
    /// caller's object.
    /// </summary>
    private void MoveFirstPointTo(Point3D point)
    {
        Points.RemoveAt(0);
        Points.Insert(0, new Point3D(point.AsGeometryPoint3d()));
    }

    private void MoveLastPointTo(Point3D point)
    {
        Points.RemoveAt(Points.Count - 1);
        Points.Add(new Point3D(point.AsGeometryPoint3d()));
    }


    private IWaterline PairedWaterlineAroundHull => this.Orientation == WaterlineOrientation.Port ? NextWaterline : PreviousWaterline;
    private IWaterline PairedWaterlineBetweenHull => this.Orientation == WaterlineOrientation.Port ? PreviousWaterline : NextWaterline;

    public IPolyline ExtendedPolyline => _extensions.ExtendedPolyline;

    public IPolyline PolylineForMeshing => GetPolylineForMeshing();

    public double MeshSize => PolylineForMeshing.AveragePanelSize();

    /// <summary>
    /// A positive DefaultPanelCount forces a fixed resampling. Otherwise the line is resampled only
    /// when its between-hull pair has more points.
    /// </summary>
    private IPolyline GetPolylineForMeshing()
    {
        if (this._waterlines.DefaultPanelCount > 0)
        {
            // PanelCountHub are given
            return ExtendedPolyline.Interpolate(this._waterlines.DefaultPanelCount);
        }
        if (this.PairedWaterlineBetweenHull != null && this.ExtendedPolyline.Count < this.PairedWaterlineBetweenHull.ExtendedPolyline.Count)
        {
            // Waterline within hull are longer than hull line. Pointlines will be interpolated to be compatible
            var minCountWithoutTransom = this.PairedWaterlineBetweenHull.ExtendedPolyline.Count - this.ExtendedPolyline.Count + this._extensions.SubLineWithoutTransom.Count - 1;
            return this._extensions.ForwardExtension
                         .Concat(this._extensions.SubLineWithoutTransom.Interpolate(minCountWithoutTransom))
                         .Concat(this._extensions.TriangleAfterTransom)
                         .Concat(this.AftExtension);
        }
        return ExtendedPolyline;
    }



    #region Constructors and casting


    /// <summary>
    /// The extensions receive the waterlines argument directly, because _waterlines is not yet
    /// assigned at that point; a null extensions argument gets a new default instance.
    /// </summary>
    public Waterline(IWaterlines waterlines, IWaterlineExtensions extensions = null, WaterlineOrientation orientation= WaterlineOrientation.Port, int? minWakePanelCount = null) : base()
    {
        _extensions = extensions ?? new WaterlineExtensions();
        _extensions.SetWaterline(this, waterlines);
        _waterlines = waterlines;
        this.Orientation = orientation;
        _minWakePanelCount = minWakePanelCount;
    }
    #endregion

    public int RectangularYCount => GetRectangularYCount();
    /// <summary>
    /// This method counts number of panels in Y-direction. 
    /// </summary>
    private int GetRectangularYCount() 
    {
        // Port lines report zero, so the rectangular strip between two lines is counted once, by
        // the starboard line.
        if (this.Orientation == WaterlineOrientation.Port) return 0;
        if (NextWaterline != null)
        {
            // two lines share panels
            return RectangularYCountWithNeighbor(this.NextWaterline);
        }

        if (!_waterlines.IsSymmetry)
        {
            return 0;
        }
        // Beam is origin, set a fake neighbor on (0,0,0)
        var distance = Math.Abs(this[0].Y); 
        return CalcPanelCount(distance, this.MeshSize);
    }

    private int RectangularYCountWithNeighbor(IWaterline neighborLine)
    {
        var distance = Math.Abs(neighborLine.Points[0].Y - Points[0].Y);
        // The smaller mesh size of the two lines is used, so the strip is at least as fine as the
        // finer side.
        var size = Math.Min(this.MeshSize, neighborLine.MeshSize);
        return CalcPanelCount(distance, size);
    }

    /// <summary>
    /// For example, distance 2, aspect ratio 2 and panel size 0.25 give 4, which is raised to the
    /// minimum of 5; a gap at or below MATH_EPSILON_H returns 0 before the minimum applies.
    /// </summary>
    private int CalcPanelCount(double distance, double panelSize)
    {
        var panelCount = distance / _waterlines.RadialGridAspectRatio / panelSize;
        if (distance <= Constants.MATH_EPSILON_H)
        {
            // symmetry x = 0    
            return 0;
        }

        return Math.Max(MinRectangularPanelCount, Convert.ToInt32(Math.Ceiling(panelCount)));
    }

    [Obsolete]
    [XmlIgnore]
    public double Last2PointDistance => LastPoint.DistanceTo(this[this.Count - 2]);

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SetPreviousWaterline(IWaterline previousWaterline)
    {
        // The back link is set on the neighbour too, so one call links both directions.
        this.PreviousWaterline = previousWaterline;
        if (previousWaterline != null) previousWaterline.NextWaterline = this;
    }

    #region more logic

    public bool HasWakeSheet => CheckWakeSheet();

    private bool CheckWakeSheet()
    {
        if (!HasTransom)
        {
            return false;
        }

        // Starboard lines share the wake sheet with the port line before them, so they copy its
        // answer.
        if (this.Orientation == WaterlineOrientation.Starboard)
        {
            // starboard lines share the wake with port side.
            return PreviousWaterline?.HasWakeSheet ?? false;
        }

        if (MinWakePanelCount < 0)
        {
            // negative values override default rules
            return TransomWidth > 0.2 * MeshSize_PreCalc();
        }

        // For example, with a minimum of 5 and a mesh size of 0.1, the transom must be wider than
        // 0.5.
        return TransomWidth > MinWakePanelCount * MeshSize_PreCalc();
    }

    private double MeshSize_PreCalc()
    {
        // The mesh size here comes from the forward extension, the transom-free sub-line and the
        // pre-calculated aft extension, not from ExtendedPolyline.
        var line = this._extensions.ForwardExtension.Concat(this._extensions.SubLineWithoutTransom).Concat(this._extensions.AftExtension_PreCalc());
        return _waterlines.DefaultPanelCount > 0 ? line.Interpolate(this._waterlines.DefaultPanelCount).AveragePanelSize() : line.AveragePanelSize(); ;
    }

    private double TransomWidth => GetTransomWidth();

    private double GetTransomWidth()
    {
        if (!HasTransom) return 0;
        // Width is the Y distance between this line's transom start and its pair's; without a
        // pair, the first point's Y stands in for the other side.
        return Math.Abs(TransomStartPoint.Y - (PairedWaterlineAroundHull != null ? PairedWaterlineAroundHull.TransomStartPoint.Y : FirstPoint.Y));
    }

    public Point3D TransomStartPoint => _extensions.SubLineWithoutTransom[_extensions.SubLineWithoutTransom.Count - 1];


    public int ArcPanelCountAtBow => GetArcPanelCountAtBow();

    /// <summary>
    /// Sums the rectangular Y counts of this line and every line reached through NextWaterline.
    /// </summary>
    private int GetArcPanelCountAtBow()
    {
        IWaterline line = this;
        var count = line.RectangularYCount;
        while (line.NextWaterline != null)
        {
            line = line.NextWaterline;
            count += line.RectangularYCount;
        }

        return count;
    }


    public int ArcPanelCountAtStern => GetArcPanelCountAtStern();

    /// <summary>
    /// Same walk as the bow count, with each line's wake sheet panels added at the stern.
    /// </summary>
    private int GetArcPanelCountAtStern()
    {
        IWaterline line = this;
        var count = line.RectangularYCount + line.WakeSheetPanelCount;
        while (line.NextWaterline != null)
        {
            line = line.NextWaterline;
            count += line.RectangularYCount + line.WakeSheetPanelCount;
        }

        return count;
    }

    /// <summary>
    /// The modulo wraps the index around the arc; for example, a bow count of 12, a last start
    /// index of 50 and a total of 60 give index 2.
    /// </summary>
    public int ArcStartIndex => (this.ArcPanelCountAtBow + _waterlines.LastLineStartIndex) % _waterlines.TotalPanelCountOnArc;
    public int ArcEndIndex => _waterlines.LastLineEndIndex - this.ArcPanelCountAtStern;


    public int WakeSheetPanelCount => GetWakeSheetPanelCount();

    private int GetWakeSheetPanelCount()
    {
        if (this.Orientation == WaterlineOrientation.Starboard)
        {
            return 0; // Shared with port side
        }
        if (!HasWakeSheet)
        {
            return 0;
        }

        if (MinWakePanelCount < 0)
        {
            return Math.Abs(MinWakePanelCount);  // Fixed value given
        }

        // The finer of the two paired mesh sizes sets the wake panel size.
        var averageSize = this.PairedWaterlineAroundHull != null ? Math.Min(this.MeshSize, this.PairedWaterlineAroundHull.MeshSize) : this.MeshSize;
        if (TransomWidth > MinWakePanelCount * averageSize)
        {
            // For example, width 1.3, size 0.2 and minimum 5: 1.3 exceeds 1.0, so ceil(6.5) = 7; a
            // width of 0.8 would give the minimum of 5.
            return Convert.ToInt32(Math.Ceiling(TransomWidth / averageSize));
        }
        return MinWakePanelCount;
    }

    #endregion more logic
    public IWaterline Clone()
    {
        // The clone copies the points and the resolved wake minimum, but has no shared settings,
        // fresh default extensions and no neighbour links.
        var clone = new Waterline(null, null, this.Orientation, MinWakePanelCount);
        for (var i = 0; i < this.Count; i++)
        {
            clone.Add(new Point3D(this[i].AsGeometryPoint3d()));
        }

        return clone;
    }

    private bool IsStartWithVerticalLine => Math.Abs(this[0].X - this[1].X) < Constants.MATH_EPSILON_H;

    private bool IsEndWithVerticalLine => Math.Abs(this[Count - 1].X - this[Count - 2].X) < Constants.MATH_EPSILON_H;

    /// <summary>
    /// Counts the leading points that share the first point's X, the first point included.
    /// </summary>
    private int StartVerticalLinePointCount()
    {
        if (!IsStartWithVerticalLine) return 0;
        var count = 1;
        for (var i = 1; i < Count; i++)
        {
            if (Math.Abs(this[i].X - this[0].X) >= Constants.MATH_EPSILON_H) break;
            count++;
        }

        return count;
    }

    private int EndVerticalLinePointCount()
    {
        if (!IsEndWithVerticalLine) return 0;
        var count = 1;
        for (var i = Count - 2; i >= 0; i--)
        {
            if (Math.Abs(this[i].X - this[Count - 1].X) >= Constants.MATH_EPSILON_H) break;
            count++;
        }

        return count;
    }

    /// <summary>
    /// A point can go only if it is interior and shares X with its predecessor; the run of equal-X
    /// points around it is then found. The while loops rely on the caller skipping runs that touch
    /// either end of the line, which keeps their indexes in range.
    /// </summary>
    private bool CanBeRemoved(int i)
    {
        if (i == 0 || i == Count - 1) return false;
        if (Math.Abs(this[i].X - this[i - 1].X) >= Constants.MATH_EPSILON_H) return false;

        var firstIndex = i;
        while (Math.Abs(this[firstIndex - 1].X - this[i].X) < Constants.MATH_EPSILON_H)
        {
            firstIndex--;
        }
        var firstY = this[firstIndex].Y;

        var lastIndex = i;
        while (Math.Abs(this[i].X - this[lastIndex + 1].X) < Constants.MATH_EPSILON_H)
        {
            lastIndex++;
        }

        if (lastIndex == i)
        {
            // When the point ends its run, it is redundant if its Y matches the run's first Y.
            return Math.Abs(this[lastIndex].Y - firstY) < Constants.MATH_EPSILON_H;
        }

        var lastY = this[lastIndex].Y;
        if (Math.Abs(lastY - firstY) < Constants.MATH_EPSILON_H) return true;

        // Inside a longer run, a point whose Y lies within the run's end Ys is kept. One that
        // overshoots them by more than 5e-10 is removed; for example, with end Ys 0 and 0.3, a
        // middle Y of 0.5 goes.
        return this[i].Y > Math.Max(firstY, lastY) + 5e-10 || this[i].Y < Math.Min(firstY, lastY) - 5e-10;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void HandleVerticalSegments()
    {
        var indexesToRemove = new List<int>();

        // Runs of equal X at the start and end are excluded, so the transom and bow edges stay
        // intact.
        for (var i = this.StartVerticalLinePointCount(); i < Count - this.EndVerticalLinePointCount(); i++)
        {
            if (this.CanBeRemoved(i)) indexesToRemove.Add(i);
        }

        if (indexesToRemove.Count <= 0) return;
        // Removing from the highest index down keeps the lower collected indexes valid.
        indexesToRemove.Reverse();
        foreach (var index in indexesToRemove)
        {
            Points.RemoveAt(index);
        }
    }

    /// <summary>
    /// Note that wake sheet edge always is horizontal as the Transom. So the wake edge can be generated from transom end points: (TransomStartPoint,paireWaterline.TransomStartPoint) with wakeSheetPanelCount.
    /// </summary>
    /// <returns>This polyline only has start and end point. Don't use it for anything else than generating the wake sheet.</returns>
    public IPolyline WakeSheetEdge => GetWakeSheetEdge();

    private IPolyline GetWakeSheetEdge()
    {
        // Without a pair, the far end of the wake edge is the transom X at the first point's Y.
        var pairedTop = this.PairedWaterlineAroundHull != null ? this.PairedWaterlineAroundHull.TransomStartPoint : new Point3D(TransomStartPoint.X, this[0].Y);
        return GeometryExtension.StraightPolyline(TransomStartPoint, pairedTop, WakeSheetPanelCount);
    }

    #region Concatenating waterlines to eliminate near neighbor points

    /// <summary>
    /// Recursively consumes the caller's list: each joined line is removed from it, and lines that
    /// never connect are left in it.
    /// </summary>
    public IWaterline ConcatenateWaterlines(List<IWaterline> lines)
    {
        if (lines == null || lines.Count == 0)
        {
            return this;
        }

        if (this.Points.Count == 0)
        {
            // An empty line adopts the first line's point objects directly, without copying them.
            lines.First().Points.ForEach(x => this.Points.Add(x));
            lines.RemoveAt(0);
            return ConcatenateWaterlines(lines);
        }
        
        if (!this.HasConnectedLine(lines, out var connectedLine)) return this;
        lines.Remove(connectedLine);
        this.ConcatenateWaterline(connectedLine);
        return ConcatenateWaterlines(lines);
    }

    private bool HasConnectedLine(List<IWaterline> lines, out IWaterline connectedLine)
    {
        connectedLine = null;
        foreach (var line in lines) 
        {
            // Lines connect only when some pair of their end points lies within 1e-8.
            if (Math.Abs(this.LineDistance(this, line)) < 1e-8) 
            {
                connectedLine = line;
                return true;
            }
        }
        return false;
    }

    private void ConcatenateWaterline(IWaterline line)
    {
        var frontDistance = Math.Min(this[0].DistanceTo(line[0]), this[0].DistanceTo(line[line.Count - 1]));
        var aftDistance = Math.Min(this[this.Count - 1].DistanceTo(line[0]), this[this.Count - 1].DistanceTo(line[line.Count - 1]));
        
        // The join happens at whichever end of this line is nearer to the other line.
        if (frontDistance <= aftDistance)
        {
            // concat foreward
            if (this[0].DistanceTo(line[0]) > this[0].DistanceTo(line[line.Count - 1]))
            {
                // The other line is reversed in place, so its matching end comes first and can be
                // dropped as the shared vertex.
                line.Points.Reverse();
            }
            line.Points.RemoveAt(0);
            // Inserting each point at index 0 reverses the order, so the joined line runs from the
            // other line's far end into this one.
            line.Points.ForEach(x => this.Points.Insert(0, new Point3D(x.AsGeometryPoint3d())));
            return;
        }
        // concat backward
        if (this[this.Count - 1].DistanceTo(line[0]) > this[this.Count - 1].DistanceTo(line[line.Count - 1]))
        {
            line.Points.Reverse();
        }
        line.Points.RemoveAt(0);
        line.Points.ForEach(x => this.Points.Add(new Point3D(x.AsGeometryPoint3d())));
    }

    /// <summary>
    /// Returns the smallest of the four end-to-end distances between the two lines.
    /// </summary>
    private double LineDistance(IWaterline line1, IWaterline line2)
    {
        var firstPointDistance = Math.Min(line1.Points.First().DistanceTo(line2.Points.First()), line1.Points.First().DistanceTo(line2.Points.Last()));
        var lastPointDistance = Math.Min(line1.Points.Last().DistanceTo(line2.Points.First()), line1.Points.Last().DistanceTo(line2.Points.Last()));
        return Math.Min(firstPointDistance, lastPointDistance);
    }
    #endregion
}
