using System.Collections.Generic;
using System.Linq;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Solvers;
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
            patch.BoundaryConditions[0].StretchP = 8;
            patch.BoundaryConditions[0].Direction = StretchDirection.Growing;
            patch.UpdateMesh();

            for (int c = 1; c < 5; c++)
                Assert.Equal(0.8 * patch[0, c].X + 0.2 * patch[5, c].X, patch[1, c].X, 9);
        }

        [Theory]
        [InlineData(4.0, 0.0)]
        [InlineData(0.0, 4.0)]
        public void ControlTermsDrawLinesTowardFirstEdge(double radialA, double circumferentialA)
        {
            var patch = new SurfaceMeshPatch(1.0) { Rows = 5, Columns = 5, RadialA = radialA, RadialC = 0.2, CircumferentialA = circumferentialA, CircumferentialC = 0.2 };
            patch.UpdateMesh();

            Assert.True(radialA > 0 ? patch[1, 2].Y < 0.24 : patch[2, 1].X < 0.24);
            Assert.Equal(0.5, radialA > 0 ? patch[1, 2].X : patch[2, 1].Y, 9);
        }

        [Theory]
        [InlineData(StretchMethod.StretchFactor, StretchDirection.Growing, 4.0, 4.0)]
        [InlineData(StretchMethod.StretchFactor, StretchDirection.Shrinking, 4.0, 0.25)]
        [InlineData(StretchMethod.GrowthRatio, StretchDirection.Growing, 1.2, 1.728)]
        public void StretchedEdgeKeepsRatio(StretchMethod method, StretchDirection direction, double value, double lastToFirst)
        {
            var patch = new SurfaceMeshPatch(1.0) { Rows = 6, Columns = 5, StretchMethod = method };
            patch.BoundaryConditions[0] = new PatchBoundaryCondition { StretchP = value, StretchGrowthRatio = value, Direction = direction };
            patch.UpdateMesh();

            var edge = patch.GetBoundaryElements()[0];
            var cells = edge.Zip(edge.Skip(1), (a, b) => a.DistanceTo(b)).ToList();
            Assert.Equal(1.0, cells.Sum(), 9);
            Assert.Equal(lastToFirst, cells.Last() / cells.First(), 9);
        }

        [Fact]
        public void DivideCurveSpacesByArcLengthAndKeepsEnds()
        {
            var curve = new List<Point3D> { new Point3D(0, 0), new Point3D(3, 0), new Point3D(3, 1) };

            var points = LinearSplineInterpolator.DivideCurve(curve, 5);

            Assert.Equal(new[] { 0.0, 1, 2, 3, 3 }, points.Select(p => p.X));
            Assert.Equal(new[] { 0.0, 0, 0, 0, 1 }, points.Select(p => p.Y));
            Assert.NotSame(curve[2], points[4]);
        }
    }
}
