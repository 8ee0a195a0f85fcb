/*
 * Checks the structured-grid solvers behind SurfaceMeshPatch.UpdateMesh (Poisson and linear
 * interpolation), edge stretching by factor or growth ratio, and arc-length curve division. It
 * also checks two end-to-end outputs: the automatic water mesh around the example hull and the
 * Kutta condition lines. A patch with default edges is the unit square scaled by its constructor
 * argument, so node positions can be checked against closed forms.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Solvers;
using Galdalor.Sesam.HydroMesh.Utils;
using Xunit;

namespace HydroMesh.Tests
{
    public class SolverTests
    {
        [Theory]
        [InlineData(MeshingAlgorithmOptions.Poisson)]
        [InlineData(MeshingAlgorithmOptions.LinearInterpolation)]
        public void SquarePatchStaysRegularGrid(MeshingAlgorithmOptions algorithm)
        {
            // On the 2 by 2 square, 5 rows by 7 columns put node (r, c) at (2c/6, 2r/4), so node
            // (4, 6) is (2, 2). Any solver that bends a square's grid lines fails here.
            var patch = new SurfaceMeshPatch(2.0) { Rows = 5, Columns = 7, Algorithm = algorithm };
            patch.UpdateMesh();

            for (int r = 0; r < 5; r++)
                for (int c = 0; c < 7; c++)
                {
                    Assert.Equal(2.0 * c / 6, patch[r, c].X, 9);
                    Assert.Equal(2.0 * r / 4, patch[r, c].Y, 9);
                }
        }

        [Fact]
        public void InterpolationFollowsTheNearerEdge()
        {
            var patch = new SurfaceMeshPatch(1.0) { Rows = 6, Columns = 6, Algorithm = MeshingAlgorithmOptions.LinearInterpolation };
            // Only edge 0 is stretched, by 8 and growing.
            patch.BoundaryConditions[0].StretchP = 8;
            patch.BoundaryConditions[0].Direction = StretchDirection.Growing;
            patch.UpdateMesh();

            // Row 1 is expected at 4/5 of row 0 plus 1/5 of row 5, the weights of its index among
            // rows 0 to 5, so the inner nodes follow the stretched first edge. The corner columns
            // 0 and 5 are left out.
            for (int c = 1; c < 5; c++)
                Assert.Equal(0.8 * patch[0, c].X + 0.2 * patch[5, c].X, patch[1, c].X, 9);
        }

        [Theory]
        [InlineData(4.0, 0.0)]
        [InlineData(0.0, 4.0)]
        public void ControlTermsDrawLinesTowardFirstEdge(double radialA, double circumferentialA)
        {
            // A uniform 5 by 5 grid would put row 1 at y 0.25. A positive RadialA must pull it
            // below 0.24 toward edge 0, and CircumferentialA does the same for column 1 in x,
            // while the middle line stays at 0.5.
            var patch = new SurfaceMeshPatch(1.0) { Rows = 5, Columns = 5, RadialA = radialA, RadialC = 0.2, CircumferentialA = circumferentialA, CircumferentialC = 0.2 };
            patch.UpdateMesh();

            Assert.True(radialA > 0 ? patch[1, 2].Y < 0.24 : patch[2, 1].X < 0.24);
            Assert.Equal(0.5, radialA > 0 ? patch[1, 2].X : patch[2, 1].Y, 9);
        }

        [Theory]
        [InlineData(StretchMethod.StretchFactor, StretchDirection.Growing, 4.0, 4.0, 0)]
        [InlineData(StretchMethod.StretchFactor, StretchDirection.Shrinking, 4.0, 0.25, 0)]
        [InlineData(StretchMethod.GrowthRatio, StretchDirection.Growing, 1.2, 1.728, 0)]
        [InlineData(StretchMethod.StretchFactor, StretchDirection.Shrinking, 4.0, 0.25, 3)]
        public void StretchedEdgeKeepsRatio(StretchMethod method, StretchDirection direction, double value, double lastToFirst, int number)
        {
            // Edge 0 spans 5 columns, so it has 4 cells, and growth ratio 1.2 gives a last/first
            // ratio of 1.2³ = 1.728. Stretch factor 4 gives a ratio of 4 when growing and 1/4 when
            // shrinking.
            var patch = new SurfaceMeshPatch(1.0) { Rows = 6, Columns = 5, StretchMethod = method };
            patch.BoundaryConditions[number] = new PatchBoundaryCondition { StretchP = value, StretchGrowthRatio = value, Direction = direction };
            patch.UpdateMesh();

            // Edge i runs from corner i to corner i + 1.
            var sides = patch.GetBoundaryElements();
            // GetBoundaryElements lists the sides in another order and direction, so two sides are
            // reversed to make each list run from corner i to corner i + 1.
            var edge = new[] { sides[0], sides[3], Enumerable.Reverse(sides[2]).ToList(), Enumerable.Reverse(sides[1]).ToList() }[number];
            var cells = edge.Zip(edge.Skip(1), (a, b) => a.DistanceTo(b)).ToList();
            // The cell lengths must add up to the unit edge.
            Assert.Equal(1.0, cells.Sum(), 9);
            Assert.Equal(lastToFirst, cells.Last() / cells.First(), 9);
        }

        [Fact]
        public void DivideCurveSpacesByArcLengthAndKeepsEnds()
        {
            var curve = new List<Point3D> { new Point3D(0, 0), new Point3D(3, 0), new Point3D(3, 1) };

            // The curve is 3 + 1 = 4 long, so 5 points lie 1 apart along it: x 0 to 3 on the first
            // leg and (3, 1) at the end.
            var points = LinearSplineInterpolator.DivideCurve(curve, 5);

            Assert.Equal(new[] { 0.0, 1, 2, 3, 3 }, points.Select(p => p.X));
            Assert.Equal(new[] { 0.0, 0, 0, 0, 1 }, points.Select(p => p.Y));
            // The end point must be a new instance even though it equals curve[2].
            Assert.NotSame(curve[2], points[4]);
        }

        [Fact]
        public void AutoMeshesTheWaterAroundTheHull()
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                // Only the kutta line of the example defaults is switched to 1 before the auto job
                // writes hullT7.FEM and hull_kutta.txt.
                File.WriteAllLines("defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("kutta =") ? "kutta = 1" : l));
                MeshWorker.CreateMesh("auto", "7");

                // The hull lies in x -10..10, y -2..2 (with transom at x = -10); the ring has radius
                // 5 hull lengths.
                var nodes = File.ReadLines("hullT7.FEM").Where(l => l.StartsWith("GCOORD"))
                    .Select(l => new Point3D(double.Parse(l.Substring(24, 16), CultureInfo.InvariantCulture), double.Parse(l.Substring(40, 16), CultureInfo.InvariantCulture))).ToList();
                // The offsets 24 and 40 read the second and third 16-column fields of a GCOORD
                // card, after the 8-column name and the node number, so they give x and y.
                Assert.Equal(100, nodes.Max(p => p.DistanceTo(new Point3D(0, 0))), 6);
                // No node may fall inside a box that lies within the hull's waterplane.
                Assert.DoesNotContain(nodes, p => p.X > -9.9 && p.X < 1.9 && Math.Abs(p.Y) < 1.9);
                Assert.Equal(3, File.ReadAllLines("hull_kutta.txt").Length);
            });
        }

        [Fact]
        public void KuttaConditionsNumberNodesAsTheFemFiles()
        {
            // Hull: stations at x = 2, 1, 0, each from the keel (y 0, z -1) to the waterline (y 3).
            var hull = new SectionPatch("side", 1, 0, 2, 3, new List<ISection>(), 1, 1);
            foreach (var x in new[] { 2.0, 1, 0 })
                hull.AddSection(new Section("", WetCondition.TotallySubmerged, Orientation.PortSide,
                    Enumerable.Range(0, 4).Select(j => new Point3D(x, j, j / 3.0 - 1)).ToList()));
            var sectionModel = new SectionModel("hull", Symmetry.XZSymmetricOnly, 0, 2);
            sectionModel.AddPatch(hull);
            // Free surface: a patch, then a wake patch whose row 0 runs along the transom.
            var surface = new SurfaceMeshModel();
            // Row 0 of the wake is set to the transom points at x 0 with y 0, 0.9, 1.8 and 3, and
            // its other rows keep their default positions.
            var wake = new SurfaceMeshPatch(1.0) { Rows = 3, Columns = 4 };
            var transomY = new[] { 0, 0.9, 1.8, 3 };
            for (int c = 0; c < 4; c++)
                wake[0, c] = new Point3D(0, transomY[c]);
            // The plain patch is added first, so its 3 × 4 = 12 nodes are numbered before the
            // wake's nodes.
            surface.RealizedPatches.Add(new SurfaceMeshPatch(1.0) { Rows = 3, Columns = 4 });
            surface.RealizedPatches.Add(wake);
            surface.WakePatches.Add(wake);

            // Each of the three wake panels between the four transom nodes yields one line, and
            // k.String holds the fixed-width text compared below.
            var lines = KuttaCondition.CreateKuttaConditions(surface, new HullMeshModel(sectionModel, new DefaultValues()))
                .Select(k => k.String).ToList();

            // Wake panel k gives its end node 12 + k + 2; the hull nodes are 24 + the last row's
            // nodes 10 (y 1) to 12 (y 3) around the panel's middle.
            Assert.Equal(new[]
            {
                "        14     3    4        34        34    1    1",
                "        15     3    4        34        35    1    1",
                "        16     3    4        35        36    1    1",
            }, lines);
        }
    }
}
