/*
 * Tests the FEM route of the mesher: FemWriter lays patches out as fixed-width cards,
 * SuperElementModel.Load parses such a file, and FemFileReader.ReadSetting turns the wet elements
 * marked by BQDP cards into waterlines or an error. Read appends cards to a file before loading,
 * so hand-written cards follow whatever the file already holds. Errors are not thrown but left in
 * the shared ErrorHandler.Instance, which the tests read after the call. The last test runs the
 * console program in the examples folder and checks both its output file and its log.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using GALDALOR.Sesam.Commons.IO;
using GALDALOR.Sesam.Commons.IO.NET;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace HydroMesh.Tests
{
    public class FemTests
    {
        /// <summary>
        /// Rows and Columns come from the array's two bounds in the initializer, before the loop
        /// copies every node through the indexer.
        /// </summary>
        static SurfaceMeshPatch Patch(Point3D[,] nodes)
        {
            var patch = new SurfaceMeshPatch(1.0) { Rows = nodes.GetLength(0), Columns = nodes.GetLength(1) };
            for (var r = 0; r < patch.Rows; r++)
                for (var c = 0; c < patch.Columns; c++)
                    patch[r, c] = nodes[r, c];
            return patch;
        }

        [Fact]
        public void WriterLaysOutCardsAndMirrorsAsConnectMatrixNumbers()
        {
            // Two rows of three nodes all lie at y 1 except a bulge at y 1.5, and the second
            // node's x of 1e-12 must be written as exactly zero, as the GCOORD check expects.
            // Nodes are numbered row by row, so the bulge is node 5 and its XZ mirror, after the
            // six originals, is node 11 with y -1.5.
            var patch = Patch(new[,] {
                { new Point3D(0, 1, -1), new Point3D(1e-12, 1, -2), new Point3D(0, 1, -3) },
                { new Point3D(2, 1, -1), new Point3D(2, 1.5, -2), new Point3D(2, 1, -3) } });
            var file = Path.Combine(Path.GetTempPath(), "hullT7.FEM");
            FemWriter.WriteMeshFile(file, Symmetry.XZSymmetricOnly, new List<MeshPatchBase> { patch });

            var lines = File.ReadAllLines(file);
            Assert.Equal("IDENT     1.00000000E+00  7.00000000E+00  3.00000000E+00", lines[0]);
            Assert.Equal("GCOORD    2.00000000E+00  0.00000000E+00  1.00000000E+00 -2.00000000E+00", lines.First(x => x.StartsWith("GCOORD    2.0")));
            var element = Array.FindIndex(lines, x => x.StartsWith("GELMNT1"));
            // The first element's node list continues on a line with no card name, indented to the
            // same 16-column fields.
            Assert.Equal("GELMNT1   1.00000000E+00  1.00000000E+00  2.40000000E+01  0.00000000E+00", lines[element]);
            Assert.Equal("          2.00000000E+00  1.00000000E+00  4.00000000E+00  5.00000000E+00", lines[element + 1]);

            // Reading the file back must give the same connectivity: the ConnectMatrix entries are
            // compared by absolute value with the plates' node indices, in order.
            var model = SuperElementModel.Load(new SuperElementProvider(file), null, null, null, false);
            Assert.Equal(-1.5, model.Nodes[11].Y);
            var connectivity = ConnectivityMatrixHelper.ConnectMatrix(Symmetry.XZSymmetricOnly, new[] { patch });
            Assert.Equal(connectivity.Select(Math.Abs), model.Plates.Values.SelectMany(x => x.NodeIndices));
        }

        /// <summary>
        /// The name is left-justified in 8 columns, then each value is right-aligned in 16 columns
        /// in invariant culture, so Card("BQDP", 1) gives "BQDP", four spaces, 15 spaces and "1".
        /// </summary>
        static string Card(string name, params double[] fields)
        {
            return name.PadRight(8) + string.Concat(fields.Select(x => x.ToString(CultureInfo.InvariantCulture).PadLeft(16)));
        }

        /// <summary>
        /// The defaults list load cases 3 and 1 and set Dz 0.5, and ignoreAllDry is passed straight
        /// to ReadSetting.
        /// </summary>
        static SurfaceMeshModelSetting Read(string file, bool ignoreAllDry, params string[] cards)
        {
            File.AppendAllLines(file, cards);
            var defaults = new DefaultValues { Lcno = new List<int> { 3, 1 }, Dz = 0.5 };
            return FemFileReader.ReadSetting(SuperElementModel.Load(new SuperElementProvider(file), null, null, null, false), defaults, ignoreAllDry);
        }

        /// <summary>
        /// One quad has nodes 1 and 2 at zLow and nodes 3 and 4 at zHigh, and a single BQDP card
        /// marks it. Every row expects no waterline and differs only in height, element type 24 or
        /// 15, load case 2 (absent from Lcno) or 1, or the flag that lets the all-dry case pass
        /// without error.
        /// </summary>
        [Theory]
        [InlineData(-1, 1, 24, 2, false, Error.Type.NoDummyHydroPressureFound)]
        [InlineData(0.5, 0.5, 24, 1, false, Error.Type.ElementInWaterLinePlane)]
        [InlineData(0.5, 1, 24, 1, false, Error.Type.InconsistenPressure)]
        [InlineData(0.5, 1, 24, 1, true, null)]
        [InlineData(-1, 1, 15, 1, false, Error.Type.UnsupportedElements)]
        public void WetElementsThatGiveNoWaterlineAreReported(double zLow, double zHigh, int elementType, int loadCase, bool ignoreAllDry, Error.Type? expected)
        {
            var setting = Read(Path.GetTempFileName(), ignoreAllDry, Card("GCOORD", 1, 0, 0, zLow), Card("GCOORD", 2, 1, 0, zLow), Card("GCOORD", 3, 1, 1, zHigh),
                Card("GCOORD", 4, 0, 1, zHigh), Card("GELMNT1", 1, 1, elementType, 0, 1, 2, 3, 4), Card("BQDP", loadCase, elementType, 0, 1));
            Assert.Empty(setting.Waterlines);
            // GetError is read with ?. so that a run with no error compares null with the expected
            // null.
            Assert.Equal(expected, ErrorHandler.Instance.GetError?.ErrorType);
        }

        [Fact]
        public void WetElementsAreCutAtTheGlobalWaterPlaneIntoOneWaterline()
        {
            // A port side y = (1 - x * x / 4)(z + 2)/2, girth z = -1, 0, 1 in the model, lowered by dz = 0.5.
            var nodes = new Point3D[5, 3];
            // Node (i, j) sits at x = i - 2 and z = j - 1. At j = 1.5, where the model lowered by
            // 0.5 meets z = 0, the factor (j + 1) / 2 is 1.25, which gives the expected waterline
            // y = 1.25(1 - x²/4).
            for (var i = 0; i < 5; i++)
                for (var j = 0; j < 3; j++)
                    nodes[i, j] = new Point3D(i - 2, (1 - (i - 2) * (i - 2) / 4.0) * (j + 1) / 2, j - 1);
            var file = Path.GetTempFileName();
            FemWriter.WriteMeshFile(file, Symmetry.None, new List<MeshPatchBase> { Patch(nodes) });
            // A 5 by 3 grid has 4 × 2 = 8 quads, so cards for elements 1 to 8 mark every element
            // wet in load case 1.
            var setting = Read(file, false, Enumerable.Range(1, 8).Select(x => Card("BQDP", 1, 24, 0, x)).ToArray());
            Assert.Null(ErrorHandler.Instance.GetError);
            // The reader is expected to report XZSymmetricOnly although the file was written with
            // Symmetry.None.
            Assert.Equal(Symmetry.XZSymmetricOnly, setting.SymmetrySetting);
            var line = Assert.Single(setting.Waterlines);
            Assert.Equal(new double[] { -2, -1, 0, 1, 2 }, line.Points.Select(x => Math.Round(x.X, 9)).OrderBy(x => x));
            Assert.All(line.Points, x => { Assert.Equal(0, x.Z); Assert.Equal(1.25 * (1 - x.X * x.X / 4), x.Y, 9); });
        }

        [Fact]
        public void HullJobWritesTheWetPanelsOfTheExampleBothSides()
        {
            // RunInExamples runs the action in the examples folder and returns the log text that
            // is checked at the end.
            var log = DefaultsAndDispatchTests.RunInExamples(() =>
            {
                // The arguments "-s", the model file and 12 produce hull_hullT12.FEM. The checks
                // require only wet nodes (z at most 0) and a y range symmetric about 0, so both
                // sides are written.
                HydroMeshSetup.Program.Main(new[] { "-s", "hull.fem", "12" });
                var model = SuperElementModel.Load(new SuperElementProvider("hull_hullT12.FEM"), null, null, null, false);
                Assert.NotEmpty(model.Plates);
                Assert.All(model.Nodes.Values, x => Assert.True(x.Z <= 0));
                Assert.Equal(model.Nodes.Values.Max(x => x.Y), -model.Nodes.Values.Min(x => x.Y));
            });
            Assert.Contains("FEM files for hull are generated!", log);
        }
    }
}
