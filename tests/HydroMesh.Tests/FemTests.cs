using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using GALDALOR.Sesam.Commons.ElementModel;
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
        class GridPatch : MeshPatchBase
        {
            readonly Point3D[,] nodes;
            public GridPatch(Point3D[,] nodes) { this.nodes = nodes; Rows = nodes.GetLength(0); Columns = nodes.GetLength(1); }
            public override Point3D this[int row, int column] { get => nodes[row, column]; set => nodes[row, column] = value; }
        }

        [Fact]
        public void WriterLaysOutCardsAndMirrorsAsConnectMatrixNumbers()
        {
            var patch = new GridPatch(new[,] {
                { new Point3D(0, 1, -1), new Point3D(1e-12, 1, -2), new Point3D(0, 1, -3) },
                { new Point3D(2, 1, -1), new Point3D(2, 1.5, -2), new Point3D(2, 1, -3) } });
            var file = Path.Combine(Path.GetTempPath(), "hullT7.FEM");
            FemWriter.WriteMeshFile(file, Symmetry.XZSymmetricOnly, new List<MeshPatchBase> { patch });

            var lines = File.ReadAllLines(file);
            Assert.Equal("IDENT     1.00000000E+00  7.00000000E+00  3.00000000E+00", lines[0]);
            Assert.Equal("GCOORD    2.00000000E+00  0.00000000E+00  1.00000000E+00 -2.00000000E+00", lines.First(x => x.StartsWith("GCOORD    2.0")));
            var element = Array.FindIndex(lines, x => x.StartsWith("GELMNT1"));
            Assert.Equal("GELMNT1   1.00000000E+00  1.00000000E+00  2.40000000E+01  0.00000000E+00", lines[element]);
            Assert.Equal("          2.00000000E+00  1.00000000E+00  4.00000000E+00  5.00000000E+00", lines[element + 1]);

            var model = SuperElementModel.Load(new SuperElementProvider(file), null, null, null, false);
            Assert.Equal(12, model.Nodes.Count);
            Assert.Equal(-1.5, model.Nodes[11].Y);
            var connectivity = ConnectivityMatrixHelper.ConnectMatrix(Symmetry.XZSymmetricOnly, new[] { patch });
            Assert.Equal(connectivity.Select(Math.Abs), model.Plates.Values.SelectMany(x => x.NodeIndices));
            Assert.All(model.Plates.Values, x => Assert.Equal(ElementType.QUAD4, x.ElementType));
        }

        static string Card(string name, params double[] fields)
        {
            return name.PadRight(8) + string.Concat(fields.Select(x => x.ToString(CultureInfo.InvariantCulture).PadLeft(16)));
        }

        static SurfaceMeshModelSetting Read(bool ignoreAllDry, params string[] cards)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, cards);
            var defaults = new DefaultValues { Lcno = new List<int> { 3, 1 } };
            return FemFileReader.ReadSetting(SuperElementModel.Load(new SuperElementProvider(file), null, null, null, false), defaults, ignoreAllDry);
        }

        [Theory]
        [InlineData(-1, 1, 24, 2, false, Error.Type.NoDummyHydroPressureFound)]
        [InlineData(0, 0, 24, 1, false, Error.Type.ElementInWaterLinePlane)]
        [InlineData(0, 1, 24, 1, false, Error.Type.InconsistenPressure)]
        [InlineData(0, 1, 24, 1, true, null)]
        [InlineData(-1, 1, 15, 1, false, Error.Type.UnsupportedElements)]
        public void WetElementsThatGiveNoWaterlineAreReported(double zLow, double zHigh, int elementType, int loadCase, bool ignoreAllDry, Error.Type? expected)
        {
            var setting = Read(ignoreAllDry, Card("GCOORD", 1, 0, 0, zLow), Card("GCOORD", 2, 1, 0, zLow), Card("GCOORD", 3, 1, 1, zHigh),
                Card("GCOORD", 4, 0, 1, zHigh), Card("GELMNT1", 1, 1, elementType, 0, 1, 2, 3, 4), Card("BQDP", loadCase, elementType, 0, 1));
            Assert.Empty(setting.Waterlines);
            Assert.Equal(expected, ErrorHandler.Instance.GetError?.GetType);
        }
    }
}
