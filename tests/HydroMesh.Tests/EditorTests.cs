using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;
using HydroMeshSetup.Controls;
using HydroMeshSetup.DomainLayer;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HydroMesh.Tests
{
    public class EditorTests
    {
        [Fact]
        public void BoxRejectsBadTextAndCommitsGoodText()
        {
            using (var form = new Form())
            {
                var box = new DoubleTextBox { Predicate = v => v > 0.5, ErrorMessage = "radius" };
                form.Controls.Add(box);
                form.Show();
                ValueCommittedEventArgs committed = null;
                box.ValueCommitted += (s, e) => committed = e;

                box.Text = "0";
                box.ForceValidation();
                Assert.True(box.HasError);
                Assert.False(committed.IsValid);

                box.Text = "3";
                box.ForceValidation();
                Assert.False(box.HasError);
                Assert.Equal(3.0, committed.Result);
            }
        }
    
        [Theory]
        [InlineData("hull.pln", 0)]
        [InlineData("hull_dry.ssg", 0)]
        [InlineData("hull_fs.xml", 4)]
        [InlineData("wet.FEM", 0)]
        public void WorkspaceOpensEachKindByItsExtension(string file, int patches)
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                MeshWorker.CreateMesh();
                if (file == "wet.FEM")
                {
                    // The hull panels, all loaded in load case 1, lifted half a metre through the water.
                    MeshWorker.CreateMesh("hull.fem");
                    var lines = File.ReadAllLines("hull_hullT73.FEM");
                    File.WriteAllLines(file, lines.Concat(lines.Where(l => l.StartsWith("GELMNT1"))
                        .Select(l => "BQDP".PadRight(8) + "1".PadLeft(16) + "24".PadLeft(16) + "0".PadLeft(16) + l.Substring(24, 16))));
                    File.WriteAllLines("defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("dz") ? "dz = -0.5" : l.StartsWith("dx") ? "dx = 0.0" : l));
                    ErrorHandler.Instance.Clear();
                }
                var workspace = new Workspace(file);
                var model = Assert.Single(workspace.OpenFile());
                Assert.NotEmpty(model.Waterlines);
                Assert.Equal(patches, model.RealizedPatches.Count);
                Assert.Equal("hull", workspace.OutputFileName);
            });
        }

        [Fact]
        public void WorkspaceOpensNoUnknownKind()
        {
            Assert.Null(new Workspace("hull.txt").OpenFile());
        }
    }
}
