/*
 * Tests the defaults reader and the command-line dispatch of MeshWorker and the console program.
 * RunInEmptyFolder gives each test a fresh temporary working directory, opens the log there, runs
 * the test body and returns the log text. RunInExamples builds on it by first copying the examples
 * folder in. Tests that mesh then assert on both the files written and the log contents.
 */
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace HydroMesh.Tests
{
    public class DefaultsAndDispatchTests
    {
        /// <summary>
        /// Writes the lines to a new temporary file and parses it, so each test gets its own
        /// defaults file.
        /// </summary>
        private static DefaultValues Read(params string[] lines)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return DefaultsReader.ReadDefaultValues(file);
        }

        [Fact]
        public void ReaderMapsEveryKindOfKey()
        {
            // One line per key kind: quoted string, integer, double, negative value, integer and
            // double lists, and T/F booleans, between the &nemhyd header and the closing slash.
            var d = Read("&nemhyd", "filename = 'ship.pln'", "rad = 3", "minwk = 6", "scrad = 1.5", "heel = -2",
                "nbx = 20", "nbz = 4 6", "zlevel = -1.5", "nbxratio = 1 2", "nbzratio = 1 2.5", "rotatefirst = T", "usetranslation = F", "isx = 0", "/");
            Assert.Equal("ship.pln", d.FileName);
            // The prefix is the file name with its extension removed, so 'ship.pln' gives "ship".
            Assert.Equal("ship", d.FilePrefix);
            Assert.Equal(3, d.Radius);
            // No outer radius is given, so it is expected to take the value of rad.
            Assert.Equal(3, d.OuterRadius);
            Assert.Equal(6, d.Minwk);
            Assert.Equal(1.5, d.Scrad);
            Assert.Equal(-2, d.Heel);
            Assert.Equal(new[] { 20 }, d.Nbx);
            Assert.Equal(new[] { 4, 6 }, d.Nbz);
            Assert.Equal(new[] { -1.5 }, d.Zlevel);
            Assert.Equal(new[] { 1.0, 2.0 }, d.NbxRatio);
            Assert.Equal(new[] { 1.0, 2.5 }, d.NbzRatio);
            Assert.True(d.RotateFirst);
            Assert.False(d.UseTranslation);
            Assert.Equal(0, d.Isx);
            // Isx is set and Isy is not; an absent key stays null rather than turning into zero.
            Assert.Null(d.Isy);
            // Keys missing from the file fall back to the Constants values.
            Assert.Equal(Constants.MINIMUM_PATCH_ELEMENTS, d.Minrec);
            Assert.Equal(Constants.DEFAULT_ASPECT_RATIO, d.MinAspect);
        }

        [Fact]
        public void HandleReadGivesAnEmptyObjectOnAMissingOrMalformedFile()
        {
            // A missing defaults file yields an object with an empty FileName instead of an
            // exception.
            var missing = ModelMesher.HandleRead("nofile", () => DefaultsReader.ReadDefaultValues(Path.Combine(Path.GetTempPath(), "no-such-defaults")));
            Assert.Equal("", missing.FileName);
            // An exception thrown by the reader delegate is caught, and a non-null object with an
            // empty FileName comes back.
            var bad = ModelMesher.HandleRead("bad", new Galdalor.Sesam.HydroMesh.Utils.Func<DefaultValues>(() => throw new FormatException("bad line")));
            Assert.NotNull(bad);
            Assert.Equal("", bad.FileName);
        }

        /// <summary>
        /// Each row pairs an argument string with a message the log must contain; the folder is
        /// empty, so "x.xml" never exists.
        /// </summary>
        [Theory]
        [InlineData("", "Invalid file name in defaults file!")]
        [InlineData("ship.AUTO", "Invalid file name in defaults file!")]
        [InlineData("model.fem", "Error in creating hull surface fem file!")]
        [InlineData("x.txt", "should ends with .xml")]
        [InlineData("x.xml 0", "Ignoring invalid fem file prefix")]
        [InlineData("x.xml 5", "Error in free surface meshing!")]
        public void MeshWorkerDispatchesOnTheArguments(string args, string expected)
        {
            // RemoveEmptyEntries makes the empty row reach CreateMesh as zero arguments.
            var log = RunInEmptyFolder(() => MeshWorker.CreateMesh(args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
            Assert.Contains(expected, log);
        }

        [Fact]
        public void SettingsFileIsMeshedWithTheMirroredCopies()
        {
            var log = RunInExamples(() =>
            {
                MeshWorker.CreateMesh("hull_fs.xml", "73");
                var patches = SurfaceMeshModelSerializer.ReadModel("hull_fs.xml").Single().RealizedPatches;
                // A patch of Rows×Columns nodes has (Rows−1)(Columns−1) cells, and the count is
                // doubled for the mirrored copy: a 5×4 patch gives 12 cells, so 24 GELMNT1 cards.
                Assert.Equal(2 * patches.Sum(p => (p.Rows - 1) * (p.Columns - 1)), File.ReadLines("hullT73.FEM").Count(l => l.StartsWith("GELMNT1")));
                // A settings file that can't be read is an error, not an empty list of models.
                File.WriteAllText("bad_fs.xml", "<SurfaceMeshModelSetting>");
                Assert.Throws<InvalidOperationException>(() => SurfaceMeshModelSerializer.ReadModel("bad_fs.xml"));
            });
            Assert.Contains("Mesh generation succeeds!", log);
        }

        [Fact]
        public void RegressionHeaderMeshesAutomaticallyWithItsOwnDefaults()
        {
            RunInExamples(() =>
            {
                // rad and scrad moved first, so that each of the four rewrites shows.
                File.WriteAllLines("defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("rad =") ? "rad = 3" : l.StartsWith("scrad") ? "scrad = 2" : l));
                // The file holds only this comment line, which is what selects the automatic mode.
                File.WriteAllText("r.xml", "<!-- For HydroD4 regression test only: HydroMesh auto mode -->\n");
                MeshWorker.CreateMesh("r.xml", "9");
                var d = DefaultsReader.ReadDefaultValues("defaults");
                // Expected values of the rewritten defaults: rad 5, minwk 6, minrec 6 and scrad 1.
                Assert.Equal((5.0, 6, 6, 1.0), (d.Radius, d.Minwk, d.Minrec, d.Scrad));
                // The output name carries the number argument, as 73 gives hullT73.FEM.
                Assert.True(File.Exists("hullT9.FEM"));
            });
        }

        [Fact]
        public void ConsoleWritesTheDryFile()
        {
            var log = RunInExamples(() =>
            {
                // Called with no arguments, it writes hull_dry.ssg into the working directory.
                Galdalor.Sesam.HydroMeshConsole.Program.CreateMesh();
                Assert.True(File.Exists("hull_dry.ssg"));
                // A settings file without the .xml ending ends the program with a failing exit code.
                using (var console = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HydroMeshConsole.exe"), "hull_fs.txt") { UseShellExecute = false, WorkingDirectory = Directory.CreateDirectory("bad").FullName }))
                {
                    console.WaitForExit();
                    // Exit code 1 is the failure code expected here.
                    Assert.Equal(1, console.ExitCode);
                }
            });
            Assert.Contains("dry_ssg is generated", log);
        }

        internal static string RunInExamples(Action run)
        {
            // The examples folder is found four levels above the test binary directory.
            var examples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../examples");
            return RunInEmptyFolder(() =>
            {
                // Only the top-level files are copied; subfolders of the examples are not.
                foreach (var file in Directory.GetFiles(examples))
                    File.Copy(file, Path.GetFileName(file));
                run();
            });
        }

        internal static string RunInEmptyFolder(Action run)
        {
            // A random folder name keeps each test's outputs and log apart from those of the
            // others.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                // The log is created in the working directory, so it is opened only after the
                // switch.
                SesamLog.InitializeLog();
                run();
                // The log is closed before its file is read back.
                SesamLog.Current.CloseLog();
                return File.ReadAllText(Path.Combine(folder, "HydroMesh.log"));
            }
            finally
            {
                // The previous directory is restored even when the body throws, so later tests are
                // not left in the temporary folder.
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
