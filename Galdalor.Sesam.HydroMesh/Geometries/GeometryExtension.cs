/*
 * Helpers for hull geometry. They scale points, polylines and mesh patches between normalized and
 * physical coordinates and build synthetic outlines: circles, a semicircle, and an arc-shaped
 * waterline with an optional flat transom. They also join and resample polylines, and fill the
 * interior nodes of a surface mesh patch from its four edge polylines. Finally, they prepare
 * copied section patches for waterline detection. ScaleMeshPatch, InitiateMesh, OrderPoints and
 * the list and array SnapToSurface overloads change their input in place, while the polyline
 * builders return new objects. InitiateMesh relies on GetMeshPatchEdges and
 * GetLengthPortionAtIndex, and ValidToInitiateMeshByRows checks its row mode beforehand through
 * IsCrossedLine. CreateGroupForWaterline and CreateOrderedPatch both copy through
 * CopyForWaterlineDetection.
 */
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Solvers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Geometries
{
    public static class GeometryExtension
    {
        #region Point

        /// <summary>
        /// With normalization, physical coordinates map to normalized ones: X' = (X - XMID) / ALWL
        /// and Y' = Y / ALWL. Otherwise the inverse is applied. For example, with XMID = 50 and
        /// ALWL = 100, X = 150 maps to 1.0, and 1.0 maps back to 150. Z is not set on the result.
        /// </summary>
        public static Point3D ScalePoint(this Point3D point, Scale scale, bool normalization = false)
        {
            if (normalization) return new Point3D { X = (point.X - scale.XMID) / scale.ALWL, Y = point.Y / scale.ALWL };
            else return new Point3D { X = point.X * scale.ALWL + scale.XMID, Y = point.Y * scale.ALWL };
        }

        /// <summary>
        /// The single-axis flags are tested in the order X, Y, Z, and the first one set wins. With
        /// no flag set, the full 3D distance is compared. All comparisons are strictly less than
        /// the tolerance.
        /// </summary>
        public static bool IsNear(this Point3D basePoint, Point3D point, double tolerance = 0.00001, bool onlyX = false, bool onlyY = false, bool onlyZ = false)
        {
            if (onlyX)
                return IsNear(tolerance, basePoint.X, point.X);
            else if (onlyY)
                return IsNear(tolerance, basePoint.Y, point.Y);
            else if (onlyZ)
                return IsNear(tolerance, basePoint.Z, point.Z);
            else
                return basePoint.DistanceTo(point) < tolerance;
        }
        #endregion

        #region Polyline

        /// <summary>
        /// Only the X values of the first and last points are compared, so interior points do not
        /// affect the result. The polyline needs at least one point.
        /// </summary>
        public static bool IsVertical(this Polyline polyline)
        {
            return IsNear(polyline[0], polyline[polyline.Count - 1], Constants.MATH_EPSILON_H, onlyX: true);
        }

        /// <summary>
        /// On a tie the result is false, so the last point is treated as the closer one.
        /// </summary>
        public static bool IsFirstPointCloserTo(this Polyline polyline, Point3D targetPoint)
        {
            return polyline[0].DistanceTo(targetPoint) < polyline[polyline.Count - 1].DistanceTo(targetPoint);
        }

        private static bool IsNear(double tolerance, double p1, double p2)
        {
            return Math.Abs(p1 - p2) < tolerance;
        }

        /// <summary>
        /// Each point goes through ScalePoint, so Z is not carried over.
        /// </summary>
        public static Polyline ScalePolyline(this Polyline polyline, Scale scale, bool normalization = false)
        {
            return new Polyline(polyline.Points.Select(x => ScalePoint(x, scale, normalization)).ToList());
        }    

        public static Polyline Mirror(this Polyline polyline)
        {
            return new Polyline(polyline.Points.Select(x => new Point3D(x.X, -x.Y)).ToList());
        }

        /// <summary>
        /// Each coordinate is scaled first and then shifted, for example X = 5 with scaleX = 2 and
        /// deltaX = 3 gives 13.
        /// </summary>
        public static Polyline ScaleMove(this Polyline polyline, double scaleX = 1, double scaleY = 1, double deltaX = 0, double deltaY = 0)
        {
            return new Polyline(polyline.Points.Select(x => new Point3D(x.X * scaleX + deltaX, x.Y * scaleY + deltaY)).ToList());
        }

        public static Waterline ToWaterline(this Polyline polyline, IWaterlines waterlines = null, WaterlineOrientation orientation = WaterlineOrientation.Port, IWaterlineExtensions? extension = null, int minWakePanelCount = 3)
        {
            var waterline = new Waterline(waterlines, extension, orientation, minWakePanelCount);
            // Points are fed to the waterline from the largest X to the smallest, whatever the
            // polyline's order. OrderByDescending is stable, so points with equal X keep their
            // input order.
            polyline.Points.OrderByDescending(x => x.X).ToList().ForEach(x => waterline.Add(x));
            return waterline;
        }

        /// <summary>
        /// An endpoint within 1E-12 of zLevel is returned directly, with the start point checked
        /// first. When both endpoints lie strictly on the same side, the segment misses the level
        /// and null is returned.
        /// </summary>
        public static Point3D? GetWaterlinePoint(this Point3D startPoint, Point3D endPoint, double zLevel = 0)
        {

            if (Math.Abs(startPoint.Z - zLevel) < 1E-12)
                return new Point3D(startPoint.X, startPoint.Y, zLevel);
            else if (Math.Abs(endPoint.Z - zLevel) < 1E-12)
                return new Point3D(endPoint.X, endPoint.Y, zLevel);
            else if (Math.Sign(startPoint.Z - zLevel) == Math.Sign(endPoint.Z - zLevel))
                return null;
            else
            {
                // The crossing is found by linear interpolation. For start Z = -2, end Z = 2 and
                // zLevel 0, the ratio is 0.5 and the result is the midpoint in X and Y.
                var ratio = (zLevel - startPoint.Z) / (endPoint.Z - startPoint.Z);
                return new Point3D((endPoint.X - startPoint.X) * ratio + startPoint.X, (endPoint.Y - startPoint.Y) * ratio + startPoint.Y, zLevel);
            }
        }

        /// <summary>
        /// The result has panelCount + 1 equally spaced points, for example X = 0 to 8 with four
        /// panels gives 0, 2, 4, 6, 8. With panelCount of 1 or less, only the start and end are
        /// added.
        /// </summary>
        public static Polyline StraightPolyline(this Point3D start, Point3D end, int panelCount)
        {
            var line = new Polyline();
            line.Add(new Point3D(start.AsGeometryPoint3d()));
            var deltaX = end.X - start.X;
            var deltaY = end.Y - start.Y;
            var deltaZ = end.Z - start.Z;
            for (int i = 1; i < panelCount; i++)
            {
                var x = start.X + deltaX * i / panelCount;
                var y = start.Y + deltaY * i / panelCount;
                var z = start.Z + deltaZ * i / panelCount;
                line.Add(new Point3D(x, y, z));
            }
            line.Add(new Point3D(end.AsGeometryPoint3d()));
            return line;
        }


        /// <summary>
        /// Points of the first polyline are copied, and an empty polyline on either side returns a
        /// copy of the other.
        /// </summary>
        public static IPolyline Concat(this IPolyline polyline1, IPolyline polyline2, bool mergeHeadTailIfNear = true, double margin = 0.00001)
        {
            var line = new Polyline();
            foreach (var point in polyline1.Points)
            {
                line.Add(new Point3D(point.AsGeometryPoint3d()));
            }
            if (polyline2.Count == 0)
                return line;
            else if (line.Count == 0)
            {
                foreach (var point in polyline2.Points)
                    line.Add(new Point3D(point.AsGeometryPoint3d()));
                return line;
            }

            // If the first polyline's last point lies within margin of the second's first point,
            // that shared point is skipped so it is not repeated at the joint.
            var startIndex = (mergeHeadTailIfNear && polyline1[polyline1.Count - 1].DistanceTo(polyline2[0]) < margin) ? 1 : 0;
            for (int i = startIndex; i < polyline2.Count; i++)
                line.Add(new Point3D(polyline2[i].AsGeometryPoint3d()));
            return line;
        }

        public static IPolyline Interpolate(this IPolyline polyline, int panelCount)
        {
            return new Polyline(LinearSplineInterpolator.DivideCurve(polyline.Points, panelCount + 1));
        }

        /// <summary>
        /// Builds panelCount + 1 points running counterclockwise from (radius, 0) through positive
        /// Y to (-radius, 0). The endpoints are set exactly, so their Y is exactly zero rather than
        /// a cosine/sine rounding residue.
        /// </summary>
        public static Polyline CreateSemiCircle(int panelCount = 30, double radius = 1)
        {
            var line = new Polyline();
            line.Add(new Point3D(radius, 0));
            var deltaTheta = Math.PI / panelCount;
            for (int i = 1; i < panelCount; i++)
            {
                line.Add(new Point3D(radius * Math.Cos(i * deltaTheta), radius * Math.Sin(i * deltaTheta)));
            }
            line.Add(new Point3D(-radius, 0));
            return line;
        }

        /// <summary>
        /// Builds panelCount points around the full circle. The start point is not repeated at the
        /// end, so the closing segment is implicit.
        /// </summary>
        public static Polyline CreateCircle(int panelCount = 30, double radius = 1)
        {
            var line = new Polyline();
            line.Add(new Point3D(radius, 0));
            var deltaTheta = Math.PI * 2 / panelCount;
            for (int i = 1; i < panelCount; i++)
            {
                line.Add(new Point3D(radius * Math.Cos(i * deltaTheta), radius * Math.Sin(i * deltaTheta)));
            }
            return line;
        }

        /// <summary>
        /// Builds half an outline as a circular arc spanning 2*theta, centred so that X runs from
        /// +length/2 to -length/2 with Y = 0 at both ends. The peak Y is
        /// (length/2)/lengthWidthRatio. With the defaults, theta ≈ 0.2487 and r ≈ 406.2, giving 101
        /// points and a peak Y of 12.5. Coordinates are rounded to five decimals.
        /// </summary>
        public static Polyline CreateIdealPolyline(double length = 200, double lengthWidthRatio = 8, double sternWidth = 0, double panelLength = 2)
        {
            var line = new Polyline();
            var alpha = Math.Atan(lengthWidthRatio);
            var theta = Math.PI - 2 * alpha;
            var r = length / 2 / Math.Sin(theta);
            var circlePanelCount = Math.Ceiling(length / panelLength);
            var step = theta * 2 / circlePanelCount;
            var startOm = Math.PI / 2 - theta;
            // Subtracting this base makes Y zero at both ends of the arc.
            var yBase = Math.Round(r * Math.Sin(startOm), 5);
            for (int i = 0; i <= Convert.ToInt32(circlePanelCount); i++)
            {
                var om = startOm + i * step;
                var x = Math.Round(r * Math.Cos(om), 5);
                var y = Math.Round(Math.Abs(r * Math.Sin(om) - yBase), 5);
                line.Add(new Point3D(x, y));
            }
            // A non-positive stern width returns the plain arc.
            if (sternWidth <= 0)
                return line;

            var maxWidth = line.Points.Max(x => x.Y);
            if (sternWidth > maxWidth)
                return line;
            var transomX = line.Points.Last().X;
            // Trailing points with Y at or below sternWidth are removed from the end, and the X of
            // the last removed point becomes the transom position. The final arc point has Y = 0,
            // so at least one point is removed.
            while (line.Points.Last().Y <= sternWidth)
            {
                transomX = line.Points.Last().X;
                line.Points.RemoveAt(line.Points.Count - 1);
            }
            // Closes the outline with a vertical transom from (transomX, sternWidth) down to
            // (transomX, 0). For example, sternWidth 5 with panelLength 2 gives 3 panels at Y = 5,
            // 3.333, 1.667 and then 0.
            var flatPanelCount = Math.Ceiling(sternWidth / panelLength);
            var transomStep = sternWidth / flatPanelCount;
            for (int i = 0; i < flatPanelCount; i++)
            {
                line.Add(new Point3D(transomX, sternWidth - i * transomStep));
            }
            line.Add(new Point3D(transomX, 0));
            return line;
        }
        #endregion
        #region Section Patch

        /// <summary>
        /// Overwrites every node of the patch in place, using the same mapping as ScalePoint.
        /// </summary>
        public static void ScaleMeshPatch(this SurfaceMeshPatch meshPatch, Scale scale, bool normalization = false)
        {
            for (int i = 0; i < meshPatch.Rows; i++)
            {
                for (int j = 0; j < meshPatch.Columns; j++)
                {
                    meshPatch[i, j] = ScalePoint(meshPatch[i, j], scale, normalization);
                }
            }
        }

        /// <summary>
        /// Splits the quadrangle along the diagonal p1–p3, so the four points must be given in
        /// order around the outline.
        /// </summary>
        public static double GetQuadrangleArea(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return GetTriangleArea(p1, p2, p3) + GetTriangleArea(p3, p4, p1);
        }

        public static double GetTriangleArea(Point3D p1, Point3D p2, Point3D p3)
        {
            double a = (p1 - p2).Length;
            double b = (p2 - p3).Length;
            double c = (p3 - p1).Length;
            // Uses 16·Area² = 4a²b² - (a² + b² - c²)². For sides 3, 4 and 5 this gives 576 - 0,
            // and 0.25·√576 = 6. A degenerate triangle, or a value pushed below zero by rounding,
            // yields 0.
            double sixteenAreaSquared= 4 * a * a * b * b - Math.Pow((a * a + b * b - c * c), 2);
            if (sixteenAreaSquared>0)
                return 0.25 * Math.Sqrt(sixteenAreaSquared);
              
            return 0;
        }

        /// <summary>
        /// Sorts in place by descending X with an exchange sort. It runs in O(n²) time and does not
        /// keep the order of points with equal X.
        /// </summary>
        public static void OrderPoints(this List<Point3D> points)
        {
            var n = points.Count;

            for (var i = 0; i < n - 1; i++)
            {
                for (var j = i + 1; j < n; j++)
                {
                    if (points[i].X < points[j].X)
                    {
                        var temp = points[i];
                        points[i] = points[j];
                        points[j] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Only consecutive repeats are dropped, each compared with the last kept point. For
        /// example, A, A (within MATH_EPSILON), B, A yields A, B, A. Empty input gives an empty
        /// list.
        /// </summary>
        public static List<Point3D> RemoveDuplicatePoints(this IEnumerable<Point3D> points)
        {
            var nodeList = new List<Point3D>();
            foreach (var node in points)
            {
                // add to node list, unless previous entered node is the same
                if (nodeList.Count == 0)
                    nodeList.Add(node);
                else if (nodeList.Last().DistanceTo(node) >= Constants.MATH_EPSILON)
                    nodeList.Add(node);
            }

            return nodeList;
        }


        /// <summary>
        /// Copies the boundary nodes into four new polylines, so the corner nodes appear in two
        /// edges each. The rows run across columns, and the columns run down rows from index 0.
        /// </summary>
        public static void GetMeshPatchEdges(this SurfaceMeshPatch meshPatch, out IPolyline firstRow, out IPolyline lastRow, out IPolyline firstColumn, out IPolyline lastColumn)
        {
            var rowNum = meshPatch.Rows;
            var colNum = meshPatch.Columns;
            firstRow = new Polyline();
            lastRow = new Polyline();
            firstColumn = new Polyline();
            lastColumn = new Polyline();
            for (int i = 0; i < colNum; i++)
            {
                firstRow.Add(new Point3D(meshPatch[0, i].AsGeometryPoint3d()));
                lastRow.Add(new Point3D(meshPatch[rowNum - 1, i].AsGeometryPoint3d()));
            }

            for (int i = 0; i < rowNum; i++)
            {
                firstColumn.Add(new Point3D(meshPatch[i, 0].AsGeometryPoint3d()));
                lastColumn.Add(new Point3D(meshPatch[i, colNum - 1].AsGeometryPoint3d()));
            }
        }

        /// <summary>
        /// Returns the fraction of the polyline's length reached at vertex subIndex, clamped to 0
        /// at or below the first index and 1 at or beyond Count. For example, points at X = 0, 1
        /// and 3 give 1/3 at index 1.
        /// </summary>
        private static double GetLengthPortionAtIndex(this IPolyline polyline, int subIndex)
        {
            if (subIndex <= 0) return 0;
            if (subIndex >= polyline.Count) return 1;

            var length = 0.0;
            for (int i = 1; i <= subIndex; i++)
                length += polyline[i].DistanceTo(polyline[i - 1]);
            // A polyline of near-zero length falls back to the index fraction subIndex / (Count -
            // 1).
            if (Math.Abs(polyline.Length()) < Constants.MATH_EPSILON_H)
                return Convert.ToDouble(subIndex) / (polyline.Count - 1);
            return length / polyline.Length();
        }

        /// <summary>
        /// In row mode, InitiateMesh places row i's interior nodes on the straight chord between
        /// its first and last column nodes. The patch qualifies only if the chord of row 1 does not
        /// cross the first row and the chord of row Rows - 2 does not cross the last row. This
        /// needs at least two rows.
        /// </summary>
        public static bool ValidToInitiateMeshByRows(this SurfaceMeshPatch meshPatch)
        {
            meshPatch.GetMeshPatchEdges(out var firstRow, out var lastRow, out var firstColumn, out var lastColumn);

            return !firstRow.IsCrossedLine(firstColumn[1], lastColumn[1])
                && !lastRow.IsCrossedLine(firstColumn[firstColumn.Count - 2], lastColumn[lastColumn.Count - 2]);
        }

        /// <summary>
        /// Tests whether the polyline has points on both sides of the infinite line through point1
        /// and point2. A point lying on the line satisfies both sides, so touching counts as
        /// crossing. Vertical lines (same X within 1E-12) are handled first, which keeps CalculateY
        /// from dividing by zero.
        /// </summary>
        public static bool IsCrossedLine(this IPolyline polyline, Point3D point1, Point3D point2)
        {
            if (IsNear(point1, point2, 1E-12, onlyX: true))
                return polyline.Points.Any(x => x.X <= point1.X) && polyline.Points.Any(x => x.X >= point1.X);
            else if (IsNear(point1, point2, 1E-12, onlyY: true))
                return polyline.Points.Any(x => x.Y <= point1.Y) && polyline.Points.Any(x => x.Y >= point1.Y);
            else
                return polyline.Points.Any(x => x.Y >= CalculateY(point1, point2, x.X)) && polyline.Points.Any(x => x.Y <= CalculateY(point1, point2, x.X));

        }

        /// <summary>
        /// Gives Y on the line at x, for example p1 = (0, 0), p2 = (2, 4) and x = 1 gives 2.
        /// </summary>
        private static double CalculateY(Point3D p1, Point3D p2, double x)
        {
            return (x - p1.X) / (p2.X - p1.X) * (p2.Y - p1.Y) + p1.Y;
        }

        /// <summary>
        /// Boundary nodes are left unchanged, and each interior node is placed on the straight
        /// chord between two opposite boundary nodes. In row mode the chord parameter blends the
        /// first row's length fraction at column j with the last row's, weighted by the first
        /// column's fraction at row i. The loops write only interior nodes, so the end nodes each
        /// chord reads are never overwritten.
        /// </summary>
        public static void InitiateMesh(this SurfaceMeshPatch meshPatch, bool byRow)
        {
            var rowNum = meshPatch.Rows;
            var colNum = meshPatch.Columns;
            meshPatch.GetMeshPatchEdges(out var firstRow, out var lastRow, out var firstColumn, out var lastColumn);

            if (byRow)
            {
                for (int i = 1; i < rowNum - 1; i++)
                {
                    var v = meshPatch[i, colNum - 1] - meshPatch[i, 0];
                    for (int j = 1; j < colNum - 1; j++)
                    {
                        var length_j = firstRow.GetLengthPortionAtIndex(j);
                        var length_rj = lastRow.GetLengthPortionAtIndex(j);
                        var length_i = firstColumn.GetLengthPortionAtIndex(i);
                        // For example, length_j = 0.4, length_rj = 0.6 and length_i = 0.25 give
                        // 0.4·0.75 + 0.6·0.25 = 0.45, so the node sits 45% along the row's chord.
                        var length_inst = length_j * (1 - length_i) + length_rj * length_i;
                        meshPatch[i, j] = meshPatch[i, 0] + length_inst * v;
                    }
                }
            }
            else
            {

                // Column mode mirrors row mode: chords run from row 0 to the last row, blending
                // the first and last columns' fractions by the first row's fraction at column j.
                for (int j = 1; j < colNum - 1; j++)
                {
                    var v = meshPatch[rowNum - 1, j] - meshPatch[0, j];
                    for (int i = 1; i < rowNum - 1; i++)
                    {
                        var length_i = firstColumn.GetLengthPortionAtIndex(i);
                        var length_ri = lastColumn.GetLengthPortionAtIndex(i);
                        var length_j = firstRow.GetLengthPortionAtIndex(j);
                        var length_inst = length_i * (1 - length_j) + length_ri * length_j;
                        meshPatch[i, j] = meshPatch[0, j] + length_inst * v;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only patches with orientation flag 1 or -1 and groups consecutive runs with the
        /// same flag. Flags 1, 1, -1, 0, -1, 1 become the groups [1, 1], [-1, -1] and [1]; the 0 is
        /// removed first, so the two -1 patches around it merge. Each entry is a "_wl" copy.
        /// </summary>
        public static List<List<ISectionPatch>> CreateGroupForWaterline(this List<ISectionPatch> patches)
        {
            if (patches == null || patches.Count == 0) return new List<List<ISectionPatch>>();
            var retn = new List<List<ISectionPatch>>();
            foreach (var patch in patches.Where(patch => patch.OriginalOrientationFlag == 1 || patch.OriginalOrientationFlag == -1))
            {
                if (retn.Count == 0)
                {
                    retn.Add(new List<ISectionPatch>() { patch.CopyForWaterlineDetection("_wl") });
                }
                else if (retn.Last().Last().OriginalOrientationFlag == patch.OriginalOrientationFlag)
                {
                    retn.Last().Add(patch.CopyForWaterlineDetection("_wl"));
                }
                else
                {
                    retn.Add(new List<ISectionPatch>() { patch.CopyForWaterlineDetection("_wl") });
                }
            }
            return retn;
        }

        private static ISectionPatch CopyForWaterlineDetection(this ISectionPatch patch, string nameExt = "")
        {
            // Both resolutions are passed one lower than the source patch reports.
            var retn = new SectionPatch(patch.Name + nameExt, patch.OriginalOrientationFlag, patch.Intersection, patch.LongitudeResolution - 1, patch.GirthResolution - 1, new List<ISection>(), patch.LongitudeRatio, patch.GirthRatio);
            foreach (var section in patch)
            {
                var nextSection = new Section(section.Name + nameExt, section.WetCondition, section.Orientation, new List<Point3D>()) { Zlevel = section.Zlevel };
                section.Points.ToList().ForEach(x => nextSection.AddPoint(new Point3D(x.AsGeometryPoint3d())));
                // Each copied section is linked forward to the section added just before it, so
                // the first section gets no forward link.
                if (retn.Sections.Count > 0)
                    nextSection.SetFwdSection(retn.Sections[retn.Sections.Count - 1]);
                retn.AddSection(nextSection);
            }
            return retn;
        }

        public static ISectionPatch CreateOrderedPatch(this ISectionPatch patch, out bool pointsFlipped, out bool sectionFlipped)
        {
            // Ties count as already ordered. Sections are reversed unless the first section's mean
            // X is at least the last one's. Points are reversed unless the summed Z of the
            // sections' first points is at most that of their last points.
            var frontSectionXIsLarge = patch.First().Points.Average(x => x.X) >= patch.Last().Points.Average(x => x.X);
            var topAtFront = patch.Sum(x => x.Points.First().Z) <= patch.Sum(x => x.Points.Last().Z);

            var retn = CopyForWaterlineDetection(patch, "_ordered");
            pointsFlipped = false;
            sectionFlipped = false;
            if (!topAtFront)
            {
                retn.Sections.ForEach(x => x.ReversePoints());
                pointsFlipped = !pointsFlipped;
            }
            if (!frontSectionXIsLarge)
            {
                retn.Sections.Reverse(0, patch.Sections.Count);
                sectionFlipped = !sectionFlipped;
            }

            // The forward links are reset after the reversal, because the links set during copying
            // follow the old section order; the new first section has none.
            retn.Sections[0].SetFwdSection(null);
            for (int i = 1; i < retn.Sections.Count; i++)
                retn.Sections[i].SetFwdSection(retn.Sections[i - 1]);

            return retn;
        }

        public static ISectionPatch ToPatch(this IPolyline polyline, int orientationFlag)
        {
            // Turns each polyline vertex into one section holding two points at Z = -1 and Z = 1
            // with the vertex's X and Y, giving a strip around the polyline. Flag 1 gives
            // PortSide, and any other value gives StarboardSide. No forward links are set here.
            var patch = new SectionPatch("", orientationFlag, 1, polyline.Points.Count - 1, 1, new List<ISection>(), 1, 1);
            foreach (var point in polyline.Points)
            {
                patch.AddSection(new Section("", WetCondition.PartiallyWet, orientationFlag == 1 ? Orientation.PortSide : Orientation.StarboardSide, new List<Point3D>()));
                patch.Sections[patch.Sections.Count - 1].AddPoint(new Point3D(point.X, point.Y, z: -1));
                patch.Sections[patch.Sections.Count - 1].AddPoint(new Point3D(point.X, point.Y, z: 1));
            }
            return patch;
        }

        /// <summary>
        /// Sums the segment lengths, so fewer than two points gives 0.
        /// </summary>
        public static double PolylineLength(this IPolyline polyline)
        {
            double retn = 0;
            for (int i = 0; i < polyline.Count - 1; i++)
            {
                retn += polyline[i].DistanceTo(polyline[i + 1]);
            }
            return retn;
        }

        public static double AveragePanelSize(this IPolyline polyline)
        {
            // A single point gives 0/0, which is NaN in double arithmetic.
            return polyline.PolylineLength() / (polyline.Count - 1);
        }

        public static void SnapToSurface(this IPolyline polyline, double tolerance = 1E-5)
        {
            // Snapping is all or nothing. The points change only when at least one Z is nonzero
            // and every Z lies within tolerance. Z values of 0, 3E-6 and 0 are snapped, while 0,
            // 3E-6 and 0.5 are left unchanged.
            if (polyline.Points.All(x => x.Z == 0) || polyline.Points.Any(x => Math.Abs(x.Z) > tolerance))
                return;
            else
                polyline.Points.SnapToSurface(tolerance);
        }

        /// <summary>
        /// Applies the same all-or-nothing test and replaces list entries in place.
        /// </summary>
        public static void SnapToSurface(this List<Point3D> pointList, double tolerance = 1E-5)
        {
            if (pointList.All(x => x.Z == 0) || pointList.Any(x => Math.Abs(x.Z) > tolerance))
                return;
            else
            {
                for (int i = 0; i < pointList.Count; i++)
                    pointList[i] = pointList[i].SnapToSurface(tolerance);
            }
        }

        /// <summary>
        /// Applies the same all-or-nothing test and replaces array entries in place.
        /// </summary>
        public static void SnapToSurface(this Point3D[] pointArray, double tolerance = 1E-5)
        {
            if (pointArray.All(x => x.Z == 0) || pointArray.Any(x => Math.Abs(x.Z) > tolerance))
                return;
            else
            {
                for (int i = 0; i < pointArray.Length; i++)
                    pointArray[i] = pointArray[i].SnapToSurface(tolerance);
            }

        }
        /// <summary>
        /// Returns the same instance when no change is needed.
        /// </summary>
        public static Point3D SnapToSurface(this Point3D point, double tolerance = 1E-5)
        {
            if (point.Z != 0 && Math.Abs(point.Z) <= tolerance)
                return new Point3D(point.X, point.Y, 0);
            else
                return point;
        }

        /// <summary>
        /// A shoelace-style sum over edges, wrapping from the last point to the first; a positive
        /// result means clockwise with Y pointing up. The square (0,0), (0,1), (1,1), (1,0) sums to
        /// 2 and counts as clockwise. An empty list or collinear points give false.
        /// </summary>
        public static bool IsClockwise(this List<Point3D> points)
        {
            double area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                int j = (i + 1) % points.Count;
                area += (points[j].X - points[i].X) * (points[j].Y + points[i].Y);
            }
            return area > 0;
        }
    }
}
#endregion
