/*
 * Drives the editor's WinForms controls and its Workspace from tests. It checks that panel edits
 * are reported once and in the right units, that boundary directions are stored per edge, that
 * number boxes validate, and that files open by their extension. It also covers unsaved-change
 * handling in MainForm. OpenEdited yields a form with one unsaved edit. Answering closes every
 * modal message box with a chosen answer while the action runs, so the dialogs do not block the
 * test.
 */
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using HydroMeshSetup;
using HydroMeshSetup.Controls;
using HydroMeshSetup.DomainLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HydroMesh.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Searches nested controls too; Single throws unless exactly one control has the name.
        /// </summary>
        private static T Find<T>(Control panel, string name) where T : Control => (T)panel.Controls.Find(name, true).Single();

        [Fact]
        public void PatchPanelReportsEachEditOnceInTheBarsScale()
        {
            using (var form = new Form())
            {
                // The panel sits on a shown form so that its child controls exist and take input
                // as they do in the editor.
                var panel = new PatchController();
                form.Controls.Add(panel);
                form.Show();
                var edits = new List<string>();
                panel.PatchEditCompleted += (name, value) => edits.Add(name + "=" + value);
                panel.AttachPatch(new SurfaceMeshPatch(1.0) { CircumferentialA = 1.5 });
                // The edits reported while attaching are dropped, so only the edits made below are
                // counted.
                edits.Clear();

                var mpIndex = Find<IntegerTextBox>(panel, "mpNumberTextBox");
                // Two text changes followed by one validation must produce a single edit that
                // carries the final value, 12.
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
                // The third tab holds the boundary grid and the reverse button.
                Find<TabControl>(panel, "patchSettingTabControl").SelectedIndex = 2;
                var reverse = Find<Button>(panel, "reverseStretchDirectionButton");
                reverse.PerformClick(); // no patch yet: nothing to reverse

                var patch = new SurfaceMeshPatch(1.0);
                panel.AttachPatch(patch);
                // The tab is selected again after the patch is attached.
                Find<TabControl>(panel, "patchSettingTabControl").SelectedIndex = 2;
                var grid = Find<DataGridView>(panel, "boundaryConditionsDataGridView");
                // Row 0 is opened for editing and closed without a change, so its direction must
                // stay as it was.
                grid.CurrentCell = grid.Rows[0].Cells["stretchDirectionColumn"];
                grid.BeginEdit(false);
                grid.EndEdit(); // opened and left unchanged
                // Row 1 is the only edge changed, to Growing.
                grid.CurrentCell = grid.Rows[1].Cells["stretchDirectionColumn"];
                grid.BeginEdit(false);
                ((ComboBox)grid.EditingControl).SelectedItem = StretchDirection.Growing;
                // The other three edges keep Shrinking, so the edit reached only the second edge
                // of the four.
                Assert.Equal(new[] { StretchDirection.Shrinking, StretchDirection.Growing, StretchDirection.Shrinking, StretchDirection.Shrinking },
                    patch.BoundaryConditions.Select(b => b.Direction).ToArray());

                // After the reversal, edge 0 reads Growing.
                reverse.PerformClick();
                Assert.Equal(StretchDirection.Growing, patch.BoundaryConditions[0].Direction);
            }
        }

        [Fact]
        public void BoxRejectsBadTextAndCommitsGoodText()
        {
            using (var form = new Form())
            {
                // Values up to 0.5 are rejected, so "0" fails and "3" passes.
                var box = new DoubleTextBox { Predicate = v => v > 0.5, ErrorMessage = "radius" };
                form.Controls.Add(box);
                form.Show();
                ValueCommittedEventArgs committed = null;
                box.ValueCommitted += (s, e) => committed = e;

                // A rejected value still raises ValueCommitted, with IsValid false, while the box
                // shows an error.
                box.Text = "0";
                box.ForceValidation();
                Assert.True(box.HasError);
                Assert.False(committed.IsValid);

                box.Text = "3";
                box.ForceValidation();
                Assert.False(box.HasError);
                // A value that passes is committed parsed as a double.
                Assert.Equal(3.0, committed.Result);

                // The grid's number box rejects what its predicate rejects, too.
                var gridBox = new DoubleValueTextBox { Predicate = v => v > 0 };
                form.Controls.Add(gridBox);
                gridBox.Text = "-1";
                gridBox.ForceValidation();
                Assert.True(gridBox.HasError);
            }
        }
    
        /// <summary>
        /// Only the settings XML holds patches (4); the plane, dry and FEM files open with none,
        /// yet each one still has waterlines.
        /// </summary>
        [Theory]
        [InlineData("hull.pln", 0)]
        [InlineData("hull_dry.ssg", 0)]
        [InlineData("hull_fs.xml", 4)]
        [InlineData("wet.FEM", 0)]
        public void WorkspaceOpensEachKindByItsExtension(string file, int patches)
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                // Writes hull_dry.ssg and the other outputs that the rows open.
                MeshWorker.CreateMesh();
                if (file == "wet.FEM")
                {
                    // The hull panels, all loaded in load case 1, lifted half a metre through the water.
                    MeshWorker.CreateMesh("hull.fem");
                    var lines = File.ReadAllLines("hull_hullT73.FEM");
                    File.WriteAllLines(file, lines.Concat(lines.Where(l => l.StartsWith("GELMNT1"))
                        .Select(l => "BQDP".PadRight(8) + "1".PadLeft(16) + "24".PadLeft(16) + "0".PadLeft(16) + l.Substring(24, 16))));
                    // The lift goes through dz, while dx is set to zero.
                    File.WriteAllLines("defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("dz") ? "dz = -0.5" : l.StartsWith("dx") ? "dx = 0.0" : l));
                    // Errors recorded by the meshing runs are cleared before the workspace opens
                    // the file.
                    ErrorHandler.Instance.Clear();
                }
                var workspace = new Workspace(file);
                // Exactly one model must come back for each kind.
                var model = Assert.Single(workspace.OpenFile());
                Assert.NotEmpty(model.Waterlines);
                Assert.Equal(patches, model.RealizedPatches.Count);
                // All four kinds yield the output name "hull".
                Assert.Equal("hull", workspace.OutputFileName);
            });
        }

        [Fact]
        public void WorkspaceOpensNoUnknownKind()
        {
            // An unknown extension gives null rather than an empty list.
            Assert.Null(new Workspace("hull.txt").OpenFile());
        }

        [Fact]
        public void WorkspaceReadsTheDefaultsBesideAModelInASubdirectory()
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                MeshWorker.CreateMesh();
                Directory.CreateDirectory("sub");
                File.Copy("hull_dry.ssg", "sub/hull_dry.ssg");
                // The copy in sub has its own prefix, 'side', which differs from the defaults in
                // the working directory.
                File.WriteAllLines("sub/defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("fileprefix") ? "fileprefix = 'side'" : l));
                var workspace = new Workspace("sub/hull_dry.ssg");
                Assert.Single(workspace.OpenFile());
                // The output name comes from the defaults beside the model, not from those in the
                // working directory.
                Assert.Equal("side", workspace.OutputFileName);
            });
        }

        [Fact]
        public void AFileThatFailsToLoadLeavesTheLoadedModelAndItsFile()
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                File.WriteAllText("bad_fs.xml", "not a model");
                using (var form = OpenEdited("hull_fs.xml"))
                {
                    // What the open dialog calls with the chosen file.
                    var open = typeof(MainForm).GetMethod("OpenFile", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
                    // OK dismisses the error box raised by the unreadable file.
                    Answering(DialogResult.OK, () => open.Invoke(form, new object[] { "bad_fs.xml" }));
                    // Clicks Save in the first menu while the model from hull_fs.xml is still
                    // loaded.
                    Answering(DialogResult.OK, () => ((ToolStripMenuItem)((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems["saveFileMenuItem"]).PerformClick());
                    // The failed file is left untouched, so the save did not go there.
                    Assert.Equal("not a model", File.ReadAllText("bad_fs.xml"));
                    // The save went to hull_fs.xml, which still reads back with its four patches.
                    Assert.Equal(4, SurfaceMeshModelSerializer.ReadModel("hull_fs.xml").Single().RealizedPatches.Count);
                    // A successful save clears the unsaved mark from the title.
                    Assert.DoesNotContain("*", form.Text);
                }
            });
        }

        [Theory]
        [InlineData("hull.pln")]
        [InlineData("hull_fs.xml")]
        public void ClosingStaysOpenWhenTheAnsweredSaveFails(string file)
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                using (var form = OpenEdited(file))
                {
                    // hull.pln has no patch to save; for hull_fs.xml a folder stands where the file is written.
                    if (file == "hull_fs.xml")
                    {
                        File.Delete(file);
                        Directory.CreateDirectory(file);
                    }
                    // Yes asks for a save before closing, and that save fails.
                    Answering(DialogResult.Yes, form.Close);
                    // The close is cancelled: the form stays undisposed and still carries the
                    // mark.
                    Assert.False(form.IsDisposed);
                    Assert.EndsWith("*", form.Text);
                }
            });
        }

        [Fact]
        public void SwitchingSurfaceKeepsTheUnsavedMark()
        {
            DefaultsAndDispatchTests.RunInExamples(() =>
            {
                MeshWorker.CreateMesh();
                // The copy serves as the tank 1 surface, which tankno = 1 in the defaults makes
                // the editor offer as a second surface.
                File.Copy("hull_dry.ssg", "hull_dry.ssg_tank1");
                File.WriteAllLines("defaults", File.ReadAllLines("defaults").Select(l => l.StartsWith("tankno") ? "tankno = 1" : l));
                using (var form = OpenEdited("hull_dry.ssg"))
                {
                    ((ToolStripComboBox)((ToolStrip)form.Controls.Find("toolStrip", true).Single()).Items["surfaceSelectionComboBox1"]).SelectedIndex = 1;
                    Assert.EndsWith("*", form.Text);
                }
            });
        }

        // The editor with the file open and its aspect ratio changed, not saved.
        private static MainForm OpenEdited(string file)
        {
            // Opens the file given as a command-line argument.
            var form = new MainForm(new[] { file });
            form.Show();
            var box = (DoubleTextBox)form.Controls.Find("aspectRatioTextBox", true).Single();
            // An aspect ratio of 0.05 is accepted and marks the form unsaved, with a trailing "*"
            // in the title.
            box.Text = "0.05";
            box.ForceValidation();
            Assert.EndsWith("*", form.Text);
            return form;
        }

        // Runs the action and answers each message box it opens, as a user would.
        private static void Answering(DialogResult answer, Action action)
        {
            // A WinForms timer ticks on the UI thread, and it still ticks while a modal box runs
            // its own message loop, so it can answer boxes the action opens.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first, because setting DialogResult closes the box and
                    // changes OpenForms during the loop.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        box.DialogResult = answer;
                };
                timer.Start();
                // The action runs to the end before the timer is disposed, so every box it opens
                // gets answered.
                action();
            }
        }
    }
}
