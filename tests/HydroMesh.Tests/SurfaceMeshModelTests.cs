/*
 * Drives SurfaceMeshModel as an editor would: a waterline and splitting curves divide the water
 * into regions, CreatePatch meshes the region under a clicked point, and later edits must keep the
 * realized patches consistent. Those edits are corner moves, rotation, curve node changes,
 * mirroring and merging. CheckPatches is the common probe for overlap and thin elements. The
 * serializer tests save and reload patches, read legacy element names, and read the examples
 * folder, whose defaults decide whether waterlines are recreated.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace HydroMesh.Tests
{
    public class SurfaceMeshModelTests
    {
        // A half hull on y >= 0 from x = -50 to 50 in a half circle of radius 200; the first line
        // parts the water at x = 0, the second aft of the hull.
        static SurfaceMeshModel Model(int curves, SurfaceBoundaryType boundary = SurfaceBoundaryType.Circular, Symmetry symmetry = Symmetry.XZSymmetricOnly)
        {
            // SurfaceRadius 2 on StructureLength 100 gives the water radius of 200 that the other
            // checks use. The waterline outlines the half hull from (-50, 0) through (-50, 10) and
            // (40, 10) to the bow at (50, 0).
            var setting = new SurfaceMeshModelSetting { SymmetrySetting = symmetry, StructureLength = 100, SurfaceRadius = 2, SurfaceBoundaryType = boundary, ChannelLength = 4, ChannelWidth = 2.5 };
            setting.Waterlines.Add(Line(PolylineType.Waterline, -50, 0, -50, 10, 40, 10, 50, 0));
            var model = SurfaceMeshModel.CreateInstanceFrom(setting);
            // The first curve runs from the hull side at x 0 to y 210, and the second runs from
            // the hull's aft corner to (-200, 100). Both end beyond radius 200, so each crosses
            // the circle.
            if (curves > 0)
                model.AddPatchSplittingCurve(Line(PolylineType.None, 0, 10, 0, 210));
            if (curves > 1)
                model.AddPatchSplittingCurve(Line(PolylineType.None, -50, 10, -200, 100));
            return model;
        }

        static Polyline Line(PolylineType type, params double[] xy)
        {
            return new Polyline(Enumerable.Range(0, xy.Length / 2).Select(i => new Point3D(xy[2 * i], xy[2 * i + 1])).ToList(), type);
        }

        static SurfaceMeshPatch Create(SurfaceMeshModel model, double x, double y)
        {
            // CreatePatch returns null for a click in no open region, as the checks on the hull
            // and below y 0 show.
            return model.CreatePatch(new Point3D(x, y), 1, out _);
        }

        static List<Point3D> Boundary(MeshPatchBase patch)
        {
            // All boundary elements are flattened into one list of nodes.
            return patch.GetBoundaryElements().SelectMany(e => e).ToList();
        }

        // Clicks right of the first line, between the lines, aft of the second and in the hull.
        [Theory]
        [InlineData(0, 1, SurfaceBoundaryType.Circular, false)]
        [InlineData(1, 2, SurfaceBoundaryType.Circular, false)]
        [InlineData(2, 3, SurfaceBoundaryType.Circular, false)]
        [InlineData(1, 2, SurfaceBoundaryType.Rectangular, false)]
        [InlineData(0, 1, SurfaceBoundaryType.Circular, true)]
        public void CurvesDivideTheMeshedWater(int curves, int regions, SurfaceBoundaryType boundary, bool inside)
        {
            // With n curves the water splits into n + 1 regions, and the click inside the hull
            // adds nothing; a rectangular boundary splits the same way. After SwitchActiveArea one
            // patch results, and it covers (0, 5).
            var model = Model(curves, boundary);
            if (inside)
                model.SwitchActiveArea();

            foreach (var (x, y) in new[] { (100, 50), (-100, 50), (-150, 20), (0, 5) })
                Create(model, x, y);

            Assert.Equal(regions, model.RealizedPatches.Count);
            Assert.Equal(inside, model.SelectPatch(new Point3D(0, 5), 0, out _) != null);
        }

        // Right of the line on a half circle, or the quarter circle of a double-symmetric model:
        // the quarter less the hull's 450 m2.
        [Theory]
        [InlineData(1, Symmetry.XZSymmetricOnly)]
        [InlineData(0, Symmetry.DoubleSymmetric)]
        public void PatchIsMadeInTheRegionClicked(int curves, Symmetry symmetry)
        {
            var model = Model(curves, SurfaceBoundaryType.Circular, symmetry);

            var patch = Create(model, 100, 50);

            Assert.Same(patch, model.RealizedPatches.Single());
            // Every node must lie in the quarter x ≥ 0, y ≥ 0 inside the circle, with 1e-6 slack.
            for (int r = 0; r < patch.Rows; r++)
                for (int c = 0; c < patch.Columns; c++)
                    Assert.True(patch[r, c].X > -1e-6 && patch[r, c].Y > -1e-6 && patch[r, c].DistanceTo(new Point3D(0, 0)) < 200 + 1e-6);
            var ring = patch.BoundaryRing();
            // The shoelace formula over the closed boundary ring gives a positive area for a
            // counterclockwise ring.
            var area = ring.Select((p, i) => p.X * ring[(i + 1) % ring.Count].Y - ring[(i + 1) % ring.Count].X * p.Y).Sum() / 2;
            // The quarter circle covers π·200²/4 ≈ 31416. The hull part with x ≥ 0 is subtracted:
            // 400 for the 40 by 10 strip plus 50 for the triangle to the bow, 450 in all. Chords
            // along the arc lose area, so 3 % slack is allowed below.
            Assert.InRange(area, 0.97 * (System.Math.PI * 200 * 200 / 4 - 450), System.Math.PI * 200 * 200 / 4 - 450);
            // Clicking the same region again must return the existing patch instead of adding a
            // second one.
            Assert.Same(patch, Create(model, 100, 50));
            Assert.Null(Create(model, 0, 5));
            Assert.Null(Create(model, 0, -50));
            Assert.Single(model.RealizedPatches);
        }

        /// <summary>
        /// Gives the shortest distance from p to the outline, closed from the last point to the
        /// first. The value t is the projection of p on each segment, clamped to [0, 1] so the
        /// nearest point stays on the segment.
        /// </summary>
        static double Distance(List<Point3D> outline, Point3D p)
        {
            return outline.Select((a, i) =>
            {
                var b = outline[(i + 1) % outline.Count];
                var t = System.Math.Max(0, System.Math.Min(1, ((p.X - a.X) * (b.X - a.X) + (p.Y - a.Y) * (b.Y - a.Y)) / (a.DistanceTo(b) * a.DistanceTo(b))));
                return p.DistanceTo(new Point3D(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y)));
            }).Min();
        }

        [Fact]
        public void CornerMovesAlongTheOutlineAndRotationKeepsTheCounts()
        {
            var model = Model(1);
            var patch = Create(model, 100, 50);
            // Rows is changed before the edits so the checks can show that the edits keep it.
            patch.Rows = 9;
            // The corner at (50, 0) is the bow, where the hull meets the symmetry line.
            var corner = System.Array.FindIndex(patch.CornerPoints, p => p.DistanceTo(new Point3D(50, 0)) < 1e-6);

            // Moving the corner to (120, 0) slides it along the outline's straight edge on y 0.
            model.UpdatePatchCornerPoint(patch, corner, patch.CornerPoints[corner], new Point3D(120, 0));
            var second = patch.CornerPoints[1];
            // Rotating by one makes the former second corner the first, with the row count
            // unchanged.
            model.RotatePatch(patch, 1);

            Assert.Contains(patch.CornerPoints, p => p.DistanceTo(new Point3D(120, 0)) < 1e-9);
            Assert.Equal(9, patch.Rows);
            Assert.True(patch.CornerPoints[0].DistanceTo(second) < 1e-9);
        }

        [Fact]
        public void CheckFindsOverlapAndThinElements()
        {
            var model = Model(1);
            var right = Create(model, 100, 50);
            Create(model, -100, 50);
            Assert.Empty(model.CheckPatches());

            // A copy shifted by (5, 5) overlaps the right patch, so CheckPatches reports both, in
            // order. With the copy removed, raising MinimumAspectRatio to 0.99 flags both real
            // patches as holding thin elements.
            var shifted = new SurfaceMeshPatch(1.0) { Rows = right.Rows, Columns = right.Columns };
            for (int r = 0; r < right.Rows; r++)
                for (int c = 0; c < right.Columns; c++)
                    shifted[r, c] = new Point3D(right[r, c].X + 5, right[r, c].Y + 5);
            model.AddPatch(shifted);
            Assert.Equal(new[] { right, shifted }, model.CheckPatches());

            model.RemovePatch(shifted);
            model.MinimumAspectRatio = 0.99;
            Assert.Equal(2, model.CheckPatches().Count);
        }

        [Fact]
        public void MirroredCopiesFollowTheSymmetry()
        {
            var model = Model(1);
            var patch = Create(model, 100, 50);

            // The XZ mirror keeps x and negates y, node by node.
            model.MirrorPatches();
            var copy = model.MirroredPatches.Single();
            Assert.Equal(patch[3, 4].X, copy[3, 4].X, 9);
            Assert.Equal(-patch[3, 4].Y, copy[3, 4].Y, 9);

            // Giving the original 5 rows must resize the mirrored copy as well.
            model.UpdatePatchParameters(patch, 5, 6, 0, 0, 0, 0);
            Assert.Equal(5, model.MirroredPatches.Single().Rows);
            model.ClearMirroredPatches();
            Assert.Empty(model.MirroredPatches);
        }

        [Fact]
        public void AdjacentPatchesMergeAndUnmerge()
        {
            var model = Model(2);
            var right = Create(model, 100, 50);
            var middle = Create(model, -20, 150);
            var aft = Create(model, -150, 20);

            // The right and aft regions touch only through the middle one, so merging them gives
            // null.
            Assert.Null(model.MergePatches(right, aft));
            // The merged patch takes the place of both, at the first one's position. Its node
            // count is the two counts less the right.Rows nodes of their common edge, and
            // CheckPatches still finds no overlap.
            var merged = model.MergePatches(right, middle);

            Assert.NotNull(merged);
            Assert.False(merged.IsEditable);
            Assert.Equal(new MeshPatchBase[] { merged, aft }, model.RealizedPatches);
            Assert.Equal(right.Rows * right.Columns + middle.Rows * middle.Columns - right.Rows, merged.Rows * merged.Columns);
            Assert.Empty(model.CheckPatches());

            // Unmerging returns the two originals and restores the list order.
            Assert.Equal(new[] { right, middle }, model.UnmergePatch(merged));
            Assert.Equal(new MeshPatchBase[] { right, middle, aft }, model.RealizedPatches);
        }

        [Fact]
        public void PatchOnACurveFollowsNodeMoveInsertAndDelete()
        {
            var model = Model(1);
            var curve = model.PatchSplittingCurves[0];
            var patch = Create(model, 100, 50);

            // A node at (30, 100) bends the curve into the right region, and the patch boundary
            // follows it past x 20. Removing the node brings the boundary back to x ≥ 0, and a
            // second removal at index 1, now the curve's end, returns false.
            model.InsertCurveNode(curve, 1, new Point3D(30, 100));
            Assert.Equal(3, curve.Count);
            Assert.Contains(Boundary(patch), p => p.X > 20);
            Assert.True(model.RemoveCurveNode(curve, 1));
            Assert.False(model.RemoveCurveNode(curve, 1));
            Assert.All(Boundary(patch), p => Assert.True(p.X > -1e-6));

            // The end slides along the circle: both patches take the new crossing as a corner.
            var left = Create(model, -100, 50);
            // Moving the outer end to (150, 150), outside the circle, moves the curve's crossing.
            // Both patches must then have a corner on the curve at a radius above 199.
            model.UpdatePatchSplittingCurve(curve, 1, curve[1], new Point3D(150, 150));
            Assert.All(new[] { patch, left }, p => Assert.Contains(p.CornerPoints, c => Distance(curve.Points, c) < 1e-6 && c.DistanceTo(new Point3D(0, 0)) > 199));
        }

        [Fact]
        public void SettingsFileRebuildsThePatches()
        {
            var model = Model(2);
            var right = Create(model, 100, 50);
            // Non-default parameters and MpNumber 4 on the first patch, plus a merged patch, make
            // the file round trip carry each kind of patch.
            model.UpdatePatchParameters(right, 9, 12, 50, 0.2, 0, 0);
            right.MpNumber = 4;
            model.MergePatches(Create(model, -20, 150), Create(model, -150, 20));
            // A random temporary folder holds the file and is deleted at the end.
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var file = Path.Combine(directory, "ship_fs.xml");

            SurfaceMeshModelSerializer.SaveModel(new List<SurfaceMeshModel> { model }, file);
            var read = SurfaceMeshModelSerializer.ReadModel(file).Single();

            // The merged patch is stored under its own element name.
            Assert.Contains("MergedSurfaceMeshPatchSetting", File.ReadAllText(file));
            Assert.Equal(2, read.PatchSplittingCurves.Count);
            Assert.Equal(model.RealizedPatches.Select(p => p.GetType()), read.RealizedPatches.Select(p => p.GetType()));
            Assert.Equal(4, read.RealizedPatches[0].MpNumber);
            // Each rebuilt patch must match in type, row and column counts, and every node within
            // 1e-6.
            for (int k = 0; k < model.RealizedPatches.Count; k++)
            {
                MeshPatchBase saved = model.RealizedPatches[k], rebuilt = read.RealizedPatches[k];
                Assert.Equal((saved.Rows, saved.Columns), (rebuilt.Rows, rebuilt.Columns));
                for (int r = 0; r < saved.Rows; r++)
                    for (int c = 0; c < saved.Columns; c++)
                        Assert.True(saved[r, c].DistanceTo(rebuilt[r, c]) < 1e-6);
            }
            Directory.Delete(directory, true);
        }

        [Theory]
        [InlineData("heel = 0.0", false, 4)]
        [InlineData("heel = 2.0", true, 0)]
        public void ExampleIsRecreatedOnlyWhenTheDefaultsMoveTheHull(string heel, bool recreated, int patches)
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                // Only the heel line of the example defaults is replaced before the model is read.
                File.WriteAllLines("defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("heel") ? heel : l));

                // With heel 0 the saved waterlines are kept along with the four patches. Heel 2
                // moves the hull, so the waterlines are recreated and no patches remain.
                var model = SurfaceMeshModelSerializer.ReadModel("hull_fs.xml").Single();

                Assert.Equal(recreated, model.IsWaterlinesRecreated);
                Assert.Equal(patches, model.RealizedPatches.Count);
            });
        }

        [Fact]
        public void OldElementNamesAreMapped()
        {
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var file = Path.Combine(directory, "old_fs.xml");
            // A file using SurfaceWidth, SurfaceHeight and IsSymmetric must come back as
            // ChannelLength, ChannelWidth and XZSymmetricOnly.
            File.WriteAllText(file, "<SurfaceMeshModelSetting><SurfaceWidth>12.5</SurfaceWidth><SurfaceHeight>3</SurfaceHeight><IsSymmetric>true</IsSymmetric></SurfaceMeshModelSetting>");

            var model = SurfaceMeshModelSerializer.ReadModel(file).Single();

            Assert.Equal(12.5, model.ChannelLength);
            Assert.Equal(3, model.ChannelWidth);
            Assert.Equal(Symmetry.XZSymmetricOnly, model.SymmetrySetting);
            Directory.Delete(directory, true);
        }
    }
}
