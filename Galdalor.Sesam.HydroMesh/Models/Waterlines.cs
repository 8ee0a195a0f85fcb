/*
 * Holds the ordered waterlines of a hull and builds them from the section model's patches.
 * CreateWaterlines turns each patch group into waterline pieces and merges consecutive pieces of
 * the same orientation into one line, filling wide gaps with interpolated points. If nothing is
 * produced, it adds a straight dummy line between FP and AP; it then lets every line handle
 * vertical segments and close small gaps. Ship extents and hull bounds are recomputed over all
 * lines on each read. The panel counts along the arc and the last line's start index describe how
 * panels are numbered around the arc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public class Waterlines : IWaterlines
    {
        private readonly List<IWaterline> _waterlineList;
        /// <summary>
        /// Cache for LastLineStartIndex. It is filled on the first read and not cleared when lines
        /// are added or replaced.
        /// </summary>
        private int? lastLineStartIndex;

        public bool IsSymmetry { get { return SectionModel.IsSymmetry; } }

        public int MinWakePanelCount { get { return defaultValues.Minwk; } }

        public double RadialGridAspectRatio { get { return defaultValues.Scrad; } }

        public int MinRectangularPanelCount { get { return defaultValues.Minrec; } }

        public double Extend { get { return defaultValues.Extend; } }

        private readonly IDefaultValues defaultValues;

        public int DefaultPanelCount { get { return defaultValues.Nwl; } }

        /// <summary>
        /// Maximum over first points and minimum over last points; ShipLength is their difference.
        /// On an empty list, Max and Min throw.
        /// </summary>
        private double ShipMaxX => _waterlineList.Max(x => x.FirstPoint.X);

        private double ShipMinX => _waterlineList.Min(x => x.LastPoint.X);

        public double EffectiveHullMaxX => _waterlineList.Max(x => x.EffectiveHullMaxX);

        public double EffectiveHullMinX => _waterlineList.Min(x => x.EffectiveHullMinX);

        public double EffectiveHullMinX_PreCalc => _waterlineList.Min(x => x.TransomStartPoint.X);

        public double ShipLength => ShipMaxX - ShipMinX;

        private double ShipAP => SectionModel.ApX;

        private double ShipFP => SectionModel.FpX;

        public int Count => _waterlineList.Count;

        public int LastLineEndIndex
        {
            get
            {
                if (!IsSymmetry)
                {
                    // A start index of 0 falls back to the total arc count. The last line's
                    // segment count is then subtracted, so a total of 100 and 21 points give 80.
                    var startIndex = this.LastLineStartIndex != 0 ? this.LastLineStartIndex : this.TotalPanelCountOnArc;
                    return startIndex - (this[this.Count - 1].PolylineForMeshing.Count - 1);
                }
                return this.TotalPanelCountOnArc;
            }
        }

        public int LastLineStartIndex
        {
            get
            {
                return lastLineStartIndex ?? (int)(lastLineStartIndex = CalcLastLineArcStartIndex());
            }
        }

        private int CalcLastLineArcStartIndex()
        {
            if (IsSymmetry)
            {
                return 0;
            }
            IWaterline lastLine = this[Count - 1];
            // The offset stays 0 unless the last line starts clearly below Y = -1e-5 and some line
            // starts at or above it.
            if (lastLine[0].Y > -1e-5)
            {
                return 0;
            }
            if (!_waterlineList.Any(x => x[0].Y >= -1e-5))
            {
                return 0;
            }
            // Takes the last line at or above zero and counts the share of its rectangular panels
            // on the zero side. Example: Y 1 and next Y -3 give 3 / 4 = 0.75, so 8 panels become
            // ceiling(6) = 6, plus the next line's bow arc panels.
            lastLine = _waterlineList.Last(x => x[0].Y >= -1e-5);
            int panelNum = lastLine.RectangularYCount;
            double deltaLast = Math.Abs((lastLine.NextWaterline)[0].Y);
            double lastLineY = lastLine[0].Y;
            double deltaLastToNext = lastLineY - (lastLine.NextWaterline)[0].Y;
            var percentage = deltaLast / deltaLastToNext;
            percentage = Math.Min(Math.Max(percentage, 0.0), 1.0);
            panelNum = Convert.ToInt32(Math.Ceiling(panelNum * percentage));
            panelNum += lastLine.NextWaterline.ArcPanelCountAtBow;
            return TotalPanelCountOnArc - panelNum;
        }

        private ISectionModel SectionModel { get; }

        public Waterlines(ISectionModel sectionModel, IDefaultValues defaultValues, List<IWaterline> waterlinesList)
        {
            _waterlineList = waterlinesList;
            SectionModel = sectionModel;
            this.defaultValues = defaultValues;
        }

        public void CreateWaterlines()
        {
            CreateFromSectionPatches(SectionModel.Patches);
            HandleVerticalSegments();
            CloseSmallGaps();
        }

        public void CreateWaterlinesIgnoreType()
        {
            // Every resulting line is marked Port with no previous line, whatever the patch
            // orientation.
            var rawWaterlines = SectionModel.Patches.Select(x => x.CreateOrderedPatch().GetRawWaterline()).Where(x => x != null).ToList();
            // Each ConcatenateWaterlines call must take items out of rawWaterlines. If it does not, the
            // loop never ends.
            while (rawWaterlines.Any())
            {
                Waterline line = new Waterline(this, null, WaterlineOrientation.Port);
                line.ConcatenateWaterlines(rawWaterlines);
                _waterlineList.Add(line);
            }
        }

        private void CloseSmallGaps()
        {
            _waterlineList.ForEach(x => x.CloseSmallGaps());
        }

        public int TotalPanelCountOnArc => CalcPanelCountOnArc();

        private int CalcPanelCountOnArc()
        {
            IWaterline lineToSymLine;
            // Counts the first line's segments plus its bow and stern arc panels. Without
            // symmetry, the last line's segments are added as well.
            int plCount = (lineToSymLine = this[0]).PolylineForMeshing.Count - 1;
            plCount += lineToSymLine.ArcPanelCountAtBow;
            plCount += lineToSymLine.ArcPanelCountAtStern;
            if (IsSymmetry)
            {
                return plCount;
            }
            return plCount + this[Count - 1].PolylineForMeshing.Count - 1;
        }

        private void HandleVerticalSegments()
        {
            foreach (var waterline in _waterlineList)
            {
                waterline.HandleVerticalSegments();
            }
        }

        public IWaterline this[int i]
        {
            get
            {
                return _waterlineList[i];
            }

            set
            {
                _waterlineList[i] = value;
            }
        }

        private void CreateFromSectionPatches(List<ISectionPatch> sectionPatches)
        {
            var groupPatches = sectionPatches.CreateGroupForWaterline();

            foreach (var group in groupPatches)
            {
                // Within a group, pieces with larger average X are attached first.
                var waterlines = group.Select(x => x.CreateOrderedPatch(out _, out _).GetWaterline()).Where(x => x != null);
                foreach (var waterline in waterlines.OrderByDescending(x => x.Points.Average(y => y.X)).ToList())
                {
                    AttachToWaterlines(waterline);
                }
            }

            if (Count == 0)
            {
                CreateDummyWaterline();
            }
        }

        private void CreateDummyWaterline()
        {
            // The dummy runs at Y = 0 from the FP X to the AP X, with 40 panels when
            // DefaultPanelCount is not positive. Without symmetry a starboard copy is added too.
            Point3D startPoint = new Point3D(this.ShipFP, 0.0);
            Point3D endPoint = new Point3D(this.ShipAP, 0.0);

            int panelCount = DefaultPanelCount <= 0 ? 40 : DefaultPanelCount;

            Polyline dummyLine = GeometryExtension.StraightPolyline(startPoint, endPoint, panelCount);
            this.AttachToWaterlines(dummyLine.ToWaterline(null, WaterlineOrientation.Port, null, MinWakePanelCount));

            if (false == IsSymmetry)
            {
                this.AttachToWaterlines(dummyLine.ToWaterline(null, WaterlineOrientation.Starboard, null, MinWakePanelCount));
            }
        }

        private void AttachToWaterlines(IWaterline waterline)
        {
            // A new line starts when the list is empty or the orientation changes, and it is
            // linked to the line before it. Points are copied into new Point3D objects.
            if (Count == 0 || _waterlineList.Last().Orientation != waterline.Orientation)
            {
                Waterline newWaterline = new Waterline(this, null, waterline.Orientation);
                foreach (var item in waterline.Points)
                {
                    newWaterline.Add(new Point3D(item.AsGeometryPoint3d()));
                }
                if (this._waterlineList.Count > 0)
                {
                    newWaterline.SetPreviousWaterline(this._waterlineList.Last());
                }
                _waterlineList.Add(newWaterline);
                return;
            }

            var wLine = _waterlineList.Last();
            var lastPt = wLine.LastPoint;

            // Note "normal" line or reversed
            var line = new Polyline();
            waterline.Points.ForEach(x => line.Add(new Point3D(x.AsGeometryPoint3d())));
            // A vertical piece is reversed when IsFirstPointCloserTo reports false for the current
            // line's last point.
            if (line.IsVertical() && !line.IsFirstPointCloserTo(lastPt))
            {
                line.Reverse();
            }

            var firstPt = line[0];
            var distToLast = lastPt.DistanceTo(firstPt);
            // A gap no longer than the last segment is joined directly, dropping the piece's first
            // point when it coincides with the line's end.
            if (distToLast <= wLine.Last2PointDistance) {
                var iStart = (distToLast < Constants.MATH_EPSILON) ? 1 : 0 ;
                for (int i = iStart; i < line.Points.Count; ++i) {
                    wLine.Add(new Point3D(line.Points[i].AsGeometryPoint3d()));
                }
                return;
            }

            // Example: a gap of 7 after a segment of 2 gives ceiling(3.5) = 4 panels, so 3 points
            // spaced at quarters are inserted with Z = 0 before the piece is appended.
            var noOfPanels = Math.Ceiling(distToLast / wLine.Last2PointDistance);

            var subLineDeltaX = (firstPt.X - lastPt.X) / noOfPanels;
            var subLineDeltaY = (firstPt.Y - lastPt.Y) / noOfPanels;

            for (var j = 1; j < noOfPanels; ++j)
            {
                var subPoint = new Point3D { X = lastPt.X + j * subLineDeltaX, Y = lastPt.Y + j * subLineDeltaY, Z = 0 };
                wLine.Add(subPoint);
            }

            for (int i = 0; i < line.Points.Count; ++i)
            {
                wLine.Add(new Point3D(line.Points[i].AsGeometryPoint3d()));
            }
        }
    }
}
