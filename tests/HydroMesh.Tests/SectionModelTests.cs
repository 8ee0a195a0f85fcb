/*
 * Covers the section route: PlnFileReader parses PLN text into a SectionModel of patches built
 * from station sections, Section cuts one station at its Zlevel, ModelMesher writes the dry SSG
 * files that SsgFileReader reads back, and HullMeshModel splits the patches at the water. Dir puts
 * a defaults namelist beside the Box model in a new temporary folder, so file tests never share
 * files. The dispatch test runs MeshWorker in an empty folder and judges it by its log.
 */
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace HydroMesh.Tests
{
    public class SectionModelTests
    {
        // A box of half breadth 2 and depth 2 from x = 0 to 4 with a transom, and a bulkhead of tank 1.
        private const string Box = "box\n1\n0 4\n3\nside\n1 0 4 3 1.0 2.0 0\n3\n3\n4 0 0\n4 2 0\n4 2 2\n3\n2 0 0\n2 2 0\n2 2 2\n3\n0 0 0\n0 2 0\n0 2 2\n"
            + "transom\n1 0 2 2 1.0 1.0 0\n2\n2\n0 2 0\n0 2 2\n2\n0 0 0\n0 0 2\n"
            + "tank\n0 2 1 1 1.0 1.0 1\n2\n2\n1 0 0\n1 0 2\n2\n1 2 0\n1 2 2\n";

        /// <summary>
        /// With tank 1 only the tank patch of Box is expected back, the one whose patch line ends
        /// in 1. With a null tank every patch is read.
        /// </summary>
        private static SectionModel Read(string text, int? tank = null) => PlnFileReader.Read(new StringReader(text), tank);

        /// <summary>
        /// The folder name is a fresh GUID. The defaults file opens with &amp;nemhyd and the file
        /// name, takes the caller's lines, and closes with "/", so each caller line must be a
        /// complete assignment ending in a newline.
        /// </summary>
        private static string Dir(string defaults)
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "defaults"), "&nemhyd\nfilename = 'box.pln'\n" + defaults + "/\n");
            File.WriteAllText(Path.Combine(dir, "box.pln"), Box);
            return dir;
        }

        [Fact]
        public void ReaderReadsModelPatchesAndSections()
        {
            var model = Read(Box);
            Assert.Equal("box", model.Name);
            Assert.True(model.IsSymmetry);
            // ApX and FpX are the two numbers on the third line of the text.
            Assert.Equal((0.0, 4.0), (model.ApX, model.FpX));
            var side = model[0];
            // The side line's counts 4 and 3 come back as resolutions 5 and 4, and its sixth
            // value, 2.0, is the girth ratio.
            Assert.Equal(("side", 1, 0, 5, 4, 2.0), (side.Name, side.OriginalOrientationFlag, side.Intersection, side.LongitudeResolution, side.GirthResolution, side.GirthRatio));
            Assert.Equal(3, side.NumberOfSections);
            Assert.Equal(2, side[1][2].Z);
            // The sections keep file order, and each one links to the section listed before it as
            // FwdSection, here the x = 4 station.
            Assert.Same(side[0], side[1].FwdSection);
            Assert.Equal((0, 2), (model[2].OriginalOrientationFlag, model[2].Intersection));
            Assert.Equal(new[] { "tank" }, Read(Box, 1).Patches.Select(x => x.Name));
        }

        [Theory]
        [InlineData("box\n2\n0 4\n0\n", "invalid symmetry value :2")]
        [InlineData("box\n1\n0 4\n1\np\n2 0 1 1 1 1 0\n0\n", "invalid patch line of p")]
        [InlineData("box\n1\n0\n", "expected 2 numbers, found 1")]
        public void ReaderRejectsABadLine(string text, string message)
        {
            // The exception message is compared word for word.
            Assert.Equal(message, Assert.Throws<FormatException>(() => Read(text)).Message);
        }

        [Theory]
        [InlineData(0.0, 1.0)]
        [InlineData(1.0, 2.0)]
        [InlineData(3.0, null)]
        public void SectionIsCutAtItsLevel(double zlevel, double? y)
        {
            // The station rises from (y 0, z -1) to (y 2, z 1) and then straight up to z 2. Zlevel
            // 0 cuts the first segment halfway, at y 1, and Zlevel 1 hits the corner at y 2.
            // Zlevel 3 is above the top, so there is no waterline point, the whole section is wet,
            // and the wet part still ends at z 2.
            var section = new Section("s", WetCondition.None, Orientation.PortSide,
                new List<Point3D> { new Point3D(0, 0, -1), new Point3D(0, 2, 1), new Point3D(0, 2, 2) }) { Zlevel = zlevel };
            var point = section.GetWaterlinePoint();
            Assert.Equal(y, point?.Y);
            if (point != null) Assert.Equal(zlevel, point.Z);
            var wet = section.GetWetSection(out var newPatch);
            Assert.False(newPatch);
            Assert.Equal(Math.Min(zlevel, 2), wet.Single().Points.Last().Z);
            Assert.Equal(y == null, section.IsAllWet);
        }

        [Fact]
        public void SectionWetInTwoPartsNeedsANewPatch()
        {
            // The station peaks at z 1 between two ends at z -1, so the default level crosses it
            // twice, at y 0.5 and 1.5. That leaves two wet pieces, which need a new patch, and one
            // dry piece through the peak.
            var section = new Section("s", WetCondition.None, Orientation.PortSide,
                new List<Point3D> { new Point3D(0, 0, -1), new Point3D(0, 1, 1), new Point3D(0, 2, -1) });
            Assert.Equal(2, section.GetWetSection(out var newPatch).Count);
            Assert.True(newPatch);
            Assert.Equal(new[] { 0.5, 1, 1.5 }, section.GetDrySection(out _).Single().Points.Select(x => x.Y));
        }

        /// <summary>
        /// In the rows, dx 2 moves the waterline x by -2, and without dx the shift is 0. On the
        /// vertical sides the breadth is 2 unless heel 10 tilts the cut, and isy = 0 or isx = 0
        /// changes the symmetry from the default DoubleSymmetric.
        /// </summary>
        [Theory]
        [InlineData("dx = 2.0\ndz = 1.0\n", -2.0, 2.0, Symmetry.XZSymmetricOnly)]
        [InlineData("dx = 2.0\ndz = 1.0\nheel = 10.0\n", -2.0, 2.030853, Symmetry.XZSymmetricOnly)]
        [InlineData("dz = 0.5\nisy = 0\n", 0.0, 2.0, Symmetry.XZSymmetricOnly)]
        [InlineData("dz = 0.5\n", 0.0, 2.0, Symmetry.DoubleSymmetric)]
        [InlineData("dx = 2.0\ndz = 1.0\nisx = 0\n", -2.0, 2.0, Symmetry.None)]
        public void DryFileKeepsTransformationSymmetryAndWaterline(string defaults, double shift, double breadth, Symmetry symmetry)
        {
            var dir = Dir("fileprefix = 'b'\n" + defaults);
            var values = DefaultsReader.ReadDefaultValues(Path.Combine(dir, "defaults"));
            ModelMesher.CreateDryMeshFile(values, dir);

            var setting = SsgFileReader.ReadSetting(Path.Combine(dir, "b_dry.ssg"), 0);
            Assert.True(setting.TransformationParameters.Equals(PlnToSsgTransformer.CreateTransformer(values).Parameters));
            Assert.Equal(symmetry, setting.SymmetrySetting);
            var line = setting.Waterlines.Single().Points;
            Assert.All(line, p => Assert.Equal(0, p.Z));
            // There is one waterline point per station, at x 4, 2 and 0 and the full breadth, plus
            // the transom's end on the centre plane at (0, 0), all moved by the shift. Both sides
            // are rounded to six decimals and sorted, so point order is not tested.
            var expected = new[] { (4, breadth), (2, breadth), (0, breadth), (0, 0) }.Select(p => (p.Item1 + shift, p.Item2));
            Assert.Equal(expected.OrderBy(p => p), line.Select(p => (Math.Round(p.X, 6), Math.Round(p.Y, 6))).OrderBy(p => p));
            // The structure length is FpX - ApX = 4.
            Assert.Equal(4, setting.StructureLength);
            // The level passed to ReadSetting becomes the z of every waterline point.
            Assert.All(SsgFileReader.ReadSetting(Path.Combine(dir, "b_dry.ssg"), 0.5).Waterlines.Single().Points, p => Assert.Equal(0.5, p.Z));
        }

        [Fact]
        public void TankFileHoldsTheTankCutAtItsLevel()
        {
            // With tankno 1 the tank goes to its own file with the suffix _tank1, cut at zlevel
            // 0.5 across its bulkhead at x = 1 from y 0 to 2. The hull file keeps no point at that
            // x.
            var dir = Dir("dz = 1.0\ntankno = 1\nzlevel = 0.5\n");
            ModelMesher.CreateDryMeshFile(DefaultsReader.ReadDefaultValues(Path.Combine(dir, "defaults")), dir);
            var tank = SsgFileReader.ReadSetting(Path.Combine(dir, "box_dry.ssg_tank1"), 0.5).Waterlines.Single().Points;
            Assert.Equal(new[] { (1.0, 0.0, 0.5), (1.0, 2.0, 0.5) }, tank.Select(p => (p.X, p.Y, p.Z)).OrderBy(p => p));
            Assert.DoesNotContain(SsgFileReader.ReadSetting(Path.Combine(dir, "box_dry.ssg"), 0).Waterlines.Single().Points, p => p.X == 1);
        }

        [Theory]
        [InlineData(true, "dry_ssg is generated as input to HydroMeshSetup!")]
        [InlineData(false, "Error in create dry mesh file!")]
        public void DryJobWritesTheFileOrLogsTheError(bool withModel, string expected)
        {
            // The file check runs inside the action, in the empty folder. A missing model must end
            // as a logged error rather than a file, so CreateMesh is expected to return in both
            // cases.
            var log = DefaultsAndDispatchTests.RunInEmptyFolder(() =>
            {
                File.WriteAllText("defaults", "&nemhyd\nfilename = 'box.pln'\n/\n");
                if (withModel) File.WriteAllText("box.pln", Box);
                MeshWorker.CreateMesh();
                Assert.Equal(withModel, File.Exists("box_dry.ssg"));
            });
            Assert.Contains(expected, log);
        }

        [Fact]
        public void HullMeshSplitsThePatchesAtTheWaterLevel()
        {
            // Here nbz 4 and nbx 2 give wet patches of 3 rows and 4 columns. Dz 1 shifts the model
            // down by 1, so the keel at model z 0 is at -1 and the water cuts halfway up the
            // depth-2 box.
            var dir = Dir("dz = 1.0\nnbz = 4\nnbx = 2\n");
            var defaults = DefaultsReader.ReadDefaultValues(Path.Combine(dir, "defaults"));
            var hull = new HullMeshModel(PlnFileReader.ReadSectionModel(defaults, dir, 0), defaults);
            Assert.Equal(2, hull.GetWetPatchEnumerable().Count());
            var wet = hull.GetWetPatchEnumerable().First();
            Assert.Equal((3, 4), (wet.Rows, wet.Columns));
            // The first boundary element runs along the bottom from the keel at z -1 and then up
            // the side to the water at z 0.
            var station = wet.GetBoundaryElements()[0];
            Assert.Equal(new[] { -1.0, -1, -1, 0 }, station.Select(p => p.Z));
            // Girth ratio 2 over 3 panels: they grow by sqrt(2) along the wet girth of 3.
            Assert.Equal(3 / (3 + Math.Sqrt(2)), station[1].Y, 9);
            // The last node of row 2 is the waterline point at x 0 and y 2.
            Assert.Equal((0.0, 2.0, 0.0), (wet[2, 3].X, wet[2, 3].Y, wet[2, 3].Z));
        }
    }
}
