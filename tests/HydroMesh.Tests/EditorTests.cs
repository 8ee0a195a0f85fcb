using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using HydroMeshSetup;
using HydroMeshSetup.Controls;
using HydroMeshSetup.DomainLayer;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HydroMesh.Tests
{
    public class EditorTests
    {
        private static T Find<T>(Control panel, string name) where T : Control => (T)panel.Controls.Find(name, true).Single();

        [Fact]
        public void PatchPanelReportsEachEditOnceInTheBarsScale()
        {
            using (var form = new Form())
            {
                var panel = new PatchController();
                form.Controls.Add(panel);
                form.Show();
                var edits = new List<string>();
                panel.PatchEditCompleted += (name, value) => edits.Add(name + "=" + value);
                panel.AttachPatch(new SurfaceMeshPatch(1.0) { CircumferentialA = 1.5 });
                edits.Clear();

                var mpIndex = Find<IntegerTextBox>(panel, "mpNumberTextBox");
                mpIndex.Text = "1";
                mpIndex.Text = "12";
                mpIndex.ForceValidation();
                Assert.Equal(new[] { "MpIndex=12" }, edits);

                // One step of the bar from the loaded 1.5 is 1.7, on the tenths scale of the box.
                Find<TrackBar>(panel, "circumferentialATrackBar").Value += 2;
                Assert.Equal("CircumferentialA=1.7", edits.Last());
            }
        }

        [Fact]
        public void PatchPanelWritesEachDirectionToItsOwnEdge()
        {
            using (var form = new Form())
            {
                var panel = new PatchController();
                form.Controls.Add(panel);
                form.Show();
                Find<TabControl>(panel, "patchSettingTabControl").SelectedIndex = 2;
                var reverse = Find<Button>(panel, "reverseStretchDirectionButton");
                reverse.PerformClick(); // no patch yet: nothing to reverse

                var patch = new SurfaceMeshPatch(1.0);
                panel.AttachPatch(patch);
                Find<TabControl>(panel, "patchSettingTabControl").SelectedIndex = 2;
                var grid = Find<DataGridView>(panel, "boundaryConditionsDataGridView");
                grid.CurrentCell = grid.Rows[0].Cells["stretchDirectionColumn"];
                grid.BeginEdit(false);
                grid.EndEdit(); // opened and left unchanged
                grid.CurrentCell = grid.Rows[1].Cells["stretchDirectionColumn"];
                grid.BeginEdit(false);
                ((ComboBox)grid.EditingControl).SelectedItem = StretchDirection.Growing;
                Assert.Equal(new[] { StretchDirection.Shrinking, StretchDirection.Growing, StretchDirection.Shrinking, StretchDirection.Shrinking },
                    patch.BoundaryConditions.Select(b => b.Direction).ToArray());

                reverse.PerformClick();
                Assert.Equal(StretchDirection.Growing, patch.BoundaryConditions[0].Direction);
            }
        }

        [Fact]
        public void GridBoxRejectsWhatItsPredicateRejects()
        {
            using (var form = new Form())
            {
                var box = new DoubleValueTextBox { Predicate = v => v > 0 };
                form.Controls.Add(box);
                form.Show();
                box.Text = "-1";
                box.ForceValidation();
                Assert.True(box.HasError);
            }
        }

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
