/*
 * Main-window logic for setting up free-surface mesh models. Opening a file creates a Workspace,
 * which yields a list of SurfaceMeshModel objects: entry 0 is the external surface and later
 * entries are tanks. The chosen model is attached to the SurfaceEditor control. Toolbar, menu,
 * keyboard, radio-button and validated text-box input goes to the editor or to helpers that
 * rebuild the external model. Every accepted change sets workspace.Modified and then calls
 * UpdateViewState, which re-derives each control's enabled, checked, visible and text state from
 * the current model. Saving writes the whole model list through the workspace, SaveIfModified
 * guards both opening another file and closing the form, and export saves first and then builds
 * FEM files from the saved file.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HydroMeshSetup.DomainLayer;
using HydroMeshSetup.Properties;

using Point3D = Galdalor.Sesam.HydroMesh.Geometries.Point3D;
using Polyline = Galdalor.Sesam.HydroMesh.Geometries.Polyline;
using SurfaceMeshModelSetting = Galdalor.Sesam.HydroMesh.Serialization.SurfaceMeshModelSetting;

namespace HydroMeshSetup
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Composite format strings whose {0} receives a field name, so LargerThanOneMessage with
        /// "Channel length" reads "Channel length should be larger than one vessel length". Each
        /// message pairs with a predicate set in the constructor or in UpdateViewState.
        /// </summary>
        private const string LargerThanOneMessage = "{0} should be larger than one vessel length";
        private const string LargerThanHalfMessage = "{0} should be larger than 0.5 of the vessel length";
        private const string LargerThanZeroMessage = "{0} should be larger than zero";
        private const string LargerOrEqualThanZeroMessage = "{0} should be larger than or equal to zero";

        /// <summary>
        /// Null until a file opens successfully. UpdateViewState and SaveIfModified check it for
        /// null, while most handlers use it directly and so rely on a file having been loaded.
        /// </summary>
        private Workspace workspace;
        /// <summary>
        /// Models read from the opened file. Entry 0 is the external surface and entry i (i ≥ 1) is
        /// tank i, matching the combo box item at the same index. The settings handlers rebuild and
        /// replace entry 0 only.
        /// </summary>
        private List<SurfaceMeshModel> listSurfaceMeshModel;
        /// <summary>
        /// The model currently attached to surfaceEditor. After a load it is an element of
        /// listSurfaceMeshModel, and it is replaced whenever a settings handler recreates the
        /// external model.
        /// </summary>
        private SurfaceMeshModel surfaceMeshModel;


        /// <summary>
        /// Builds the designer layout, sets the starting tool, and wires events and validation.
        /// Only at the end does it load a file from args or from the defaults file, so that the
        /// load already runs with every handler attached.
        /// </summary>
        public MainForm(string[] args)
        {
            InitializeComponent();
            // These set the outer window size and override the client size stored by the designer.
            Width = 1200;
            Height = 800;

            // Runs before any model exists. UpdateViewState copes with a null workspace and model
            // by disabling the model-dependent controls.
            SetTool(ToolSelectionMode.DrawLineSplittingCurve);

            // patchController and splitLineController are side-panel editors for the current
            // selection. Their events feed edits into surfaceEditor, and surfaceEditor's events in
            // turn drive the panels and the status bar.
            patchController.PatchEditCompleted += OnPatchEditCompleted;
            patchController.SelectedEdgesChanged += PatchController_SelectedEdgesChanged;
            surfaceEditor.SelectionChanged += SurfaceEditor_SelectionChanged;
            surfaceEditor.ChangeCornerPoints += SurfaceEditor_OnChangeCorner;
            surfaceEditor.PatchCountChanged += SurfaceEditor_PatchCountChanged;
            surfaceEditor.ChangeCommitted += SurfaceEditor_ChangeCommitted;
            surfaceEditor.CurrentMousePositionChanged += SurfaceEditor_CurrentMousePositionChanged;
            surfaceEditor.SelectedPatchEdgeChanged += SurfaceEditor_SelectedPatchEdgeChanged;
            surfaceEditor.KeyDown += SurfaceEditor_KeyDown;
            surfaceEditor.DragSplitLineNode += SurfaceEditor_DragSplitLineNode;
            surfaceEditor.EllipticalCurveDrawingStatusChanged += SurfaceEditor_EllipticalCurveDrawingStatusChanged;
            splitLineController.LineNodeChanged += SplitLineController_LineNodeChanged;

            // Click is used, not CheckedChanged. An auto-checking radio button is already checked
            // when Click fires, and the Checked assignments in UpdateViewState do not raise Click,
            // so refreshing the buttons never re-enters these handlers.
            circularRadioButton.Click += BoundaryShape_CheckedChanged;
            rectangularRadioButton.Click += BoundaryShape_CheckedChanged;
            offSymmetricRadioButton.Click += SymmetrySetting_CheckedChanged;
            xzSymmetricRadioButton.Click += SymmetrySetting_CheckedChanged;
            doubleSymmetryRadioButton.Click += SymmetrySetting_CheckedChanged;
            yzSymmetricRadioButton.Click += SymmetrySetting_CheckedChanged;
            structureCenterRadioButton.Click += CircleCenter_CheckedChanged;
            atZeroRadioButton.Click += CircleCenter_CheckedChanged;
            surfaceSelectionComboBox1.SelectedIndexChanged += SurfaceSelectionChanged;

            // Predicates decide which committed values count as valid, and the shared
            // ValueCommitted handler acts only on valid results. The radius box gets its predicate
            // later, in UpdateViewState, because its bound depends on the symmetry setting.
            Predicate<double> greaterThanOne = value => value > 1;
            Predicate<double> greaterThanZero = value => value > 0;
            Predicate<double> greaterOrEqualZero = value => value >= 0;
            lengthTextBox.ErrorMessage = string.Format(LargerThanOneMessage, "Channel length");
            widthTextBox.ErrorMessage = string.Format(LargerThanZeroMessage, "Channel width");
            depthTextBox.ErrorMessage = string.Format(LargerOrEqualThanZeroMessage, "Channel depth");

            lengthTextBox.Predicate = greaterThanOne;
            widthTextBox.Predicate = greaterThanZero;
            depthTextBox.Predicate = greaterOrEqualZero;

            // The aspect ratio must lie strictly between 0 and 1, so 0.3 passes while 0 and 1
            // fail. Both element counts must be at least 5, so 4 is rejected.
            aspectRatioTextBox.Predicate = value => value > 0 && value < 1;
            longitudinalNumberBox.Predicate = value => value >= 5;
            girthwiseNumberBox.Predicate = value => value >= 5;            
            
            longitudinalNumberBox.ErrorMessage = "The number of elements along longitudinal direction should be larger than or equal to 5";
            girthwiseNumberBox.ErrorMessage = "The number of elements along girthwise direction should be larger than or equal to 5";
            aspectRatioTextBox.ErrorMessage = "The aspect ratio should be larger than zero and smaller than 1";

            // All seven boxes share one handler, which dispatches first on the sender's type and
            // then on its identity.
            aspectRatioTextBox.ValueCommitted += TextBox_ValueCommitted;
            radiusTextBox.ValueCommitted += TextBox_ValueCommitted;
            lengthTextBox.ValueCommitted += TextBox_ValueCommitted;
            widthTextBox.ValueCommitted += TextBox_ValueCommitted;
            depthTextBox.ValueCommitted += TextBox_ValueCommitted;
            longitudinalNumberBox.ValueCommitted += TextBox_ValueCommitted;
            girthwiseNumberBox.ValueCommitted += TextBox_ValueCommitted;

            // With no arguments the defaults file is tried instead. Otherwise the arguments are
            // matched by file suffix.
            ParseCommandLineArgs_General(args);
        }

        #region Event listeners
        /// <summary>
        /// Mirrors the edge picked in the drawing area into the patch panel. The next handler goes
        /// the other way, so both views keep pointing at the same edge index.
        /// </summary>
        private void SurfaceEditor_SelectedPatchEdgeChanged(object sender, EventArgs e)
        {
            if (patchController != null && surfaceEditor != null)
            {
                patchController.SelectPatchEdge(surfaceEditor.SelectedPatchEdgeIndex);
            }
        }

        private void PatchController_SelectedEdgesChanged(object sender, EventArgs e)
        {
            // The event passes the edge index as the sender object, so it is unboxed to int here.
            // Any other sender type would throw.
            surfaceEditor.SelectedPatchEdgeIndex = (int)sender;
        }

        private void SurfaceEditor_CurrentMousePositionChanged(object sender, EventArgs e)
        {
            // The sender carries the cursor position as a Point3D. Only X and Y are shown here,
            // with three decimals. The Z label is filled from the model's Zlevel when a surface is
            // selected.
            Point3D pt = (Point3D)sender;
            coordinateXStatusBarLabel.Text = string.Format("X={0}", ParserHelper.FormatDouble("0.000", pt.X));
            coordinateYStatusBarLabel.Text = string.Format("Y={0}", ParserHelper.FormatDouble("0.000", pt.Y));
        }

        private void SurfaceEditor_PatchCountChanged(object sender, EventArgs e)
        {
            // The sender is the new patch count. This runs after UpdateViewState, so the count
            // from the event decides the mirror button. It needs at least one patch and a symmetry
            // that passes IsXZsymmetric.
            workspace.Modified = true;
            UpdateViewState();
            int patchCount = (int)sender;
            mirrorModelToolBarButton.Enabled = (patchCount > 0) && surfaceMeshModel.SymmetrySetting.IsXZsymmetric();
        }

        /// <summary>
        /// Returns true when the caller must abort, which happens only when patches or mesh lines
        /// exist and the user declines. With nothing to lose it returns false without asking, and
        /// callers go on silently.
        /// </summary>
        private bool GiveWarningIfMeshPresentReturnsCancel(string boxHeading)
        {
            if ( surfaceMeshModel.HasPatchesOrMeshLines() )
            {
                DialogResult answer = MessageBox.Show(
                    "This action will destroy all patches and mesh lines, ok?",
                    boxHeading,
                    MessageBoxButtons.OKCancel);
                if ( answer != DialogResult.OK )
                {
                    // The clicked radio button is checked already: this refresh puts the model's
                    // setting back into the buttons after a cancel.
                    UpdateViewState();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the external model when the chosen circle center differs from the stored one.
        /// The branch is picked by which button sent the click and whether it is now checked.
        /// Clicking the option that is already active leaves updateModel false and changes nothing.
        /// A cancel returns before the setting is touched.
        /// </summary>
        private void CircleCenter_CheckedChanged(object sender, EventArgs e)
        {
            CircleCenter oldCenterOfCicle = surfaceMeshModel.setting.CenterOfCircle;
            SurfaceMeshModelSetting setting = surfaceMeshModel.setting;
            bool updateModel = false;
            if ( sender == structureCenterRadioButton && structureCenterRadioButton.Checked )
            {
                if ( oldCenterOfCicle != CircleCenter.CenterOfStructure)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Center of circle changed!") )
                        return;
                    setting.CenterOfCircle = CircleCenter.CenterOfStructure;
                    updateModel = true;
                }
            }
            else
            if ( sender == atZeroRadioButton && atZeroRadioButton.Checked )
            {
                if ( oldCenterOfCicle != CircleCenter.AtZero)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Center of circle changed!") )
                        return;
                    setting.CenterOfCircle = CircleCenter.AtZero;
                    updateModel = true;
                }
            }
             // The new model is built from the mutated setting, which drops patches and mesh
             // lines. The boundary type is read from the editor before the rebuild and reapplied
             // afterwards, so it survives the change.
             if ( updateModel)
             {
                // Create new model with changed center of circle
                SurfaceBoundaryType boundaryType = surfaceEditor.GetBoundaryType();
                surfaceMeshModel = SurfaceMeshModel.CreateInstanceFrom(setting);
                // Slot 0 is replaced because these settings controls sit in panel1. panel1 is
                // visible only while the external surface is selected (see
                // SurfaceSelectionChanged).
                listSurfaceMeshModel[0] = surfaceMeshModel;
                surfaceMeshModel.ChangeBoundaryType(boundaryType);
                workspace.Modified = true;
                surfaceEditor.Attach(surfaceMeshModel);
                UpdateViewState();
            }
        }

        /// <summary>
        /// The Boundary Shape value has changed.
        /// 
        /// circularRadioButton  The radio button of the Circular setting.
        /// rectangularRadioButton  The radio button of the Rectangular setting.
        /// </summary>
        private void BoundaryShape_CheckedChanged(object sender, EventArgs e)
        {
            // Compares against the editor's current boundary type rather than the radio button,
            // because the clicked button is already checked when this runs. The workspace is
            // marked modified only when the editor reports a change. UpdateViewState runs in every
            // case, so a cancelled or no-op click restores the buttons from the model.
            SurfaceBoundaryType oldBoundaryType = surfaceEditor.GetBoundaryType();
            var edited = false;
            if (sender == circularRadioButton && circularRadioButton.Checked)
            {
                if (oldBoundaryType != SurfaceBoundaryType.Circular)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Surface boundary shape changed!") )
                        return;
                    edited = surfaceEditor.ChangeBoundaryType(SurfaceBoundaryType.Circular);
                }
            }
            else if (sender == rectangularRadioButton && rectangularRadioButton.Checked)
            {
                if (oldBoundaryType != SurfaceBoundaryType.Rectangular)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Surface boundary shape changed!") )
                        return;
                    edited = surfaceEditor.ChangeBoundaryType(SurfaceBoundaryType.Rectangular);
                }
            }
            if (edited)
                workspace.Modified = true;

            UpdateViewState();
        }
        /// <summary>
        /// The symmetric settings for the mesh model is changed - return true if actually changed.
        /// </summary>
        /// <returns>True if actually changed, false otherwise.</returns>
        public bool ChangeSymmetrySetting(Symmetry symmetrySetting)
        {
            // Mutates the shared setting object and rebuilds the external model from it, in the
            // same order as the circle-center handler: read the boundary type, change the setting,
            // create the model, store it at slot 0, reapply the boundary, mark modified, reattach.
            // An equal setting returns false with no side effects. It does not refresh the
            // controls; the caller does that.
            SurfaceMeshModelSetting setting = surfaceMeshModel.setting;
            bool edited = !setting.SymmetrySetting.Equals(symmetrySetting);
            if (edited)
            {
                // Retrieve current boundary type for the surfaceMeshModel
                SurfaceBoundaryType boundaryType = surfaceEditor.GetBoundaryType();
                // Update symmetry and create new model.
                setting.SymmetrySetting = symmetrySetting;
                surfaceMeshModel = SurfaceMeshModel.CreateInstanceFrom(setting);
                listSurfaceMeshModel[0] = surfaceMeshModel;
                surfaceMeshModel.ChangeBoundaryType(boundaryType);
                workspace.Modified = true;
                surfaceEditor.Attach(surfaceMeshModel);
            }
            return edited;
        }

        /// <summary>
        /// Event handler when the symmetric setting is changed.
        /// </summary>
        private void SymmetrySetting_CheckedChanged(object sender, EventArgs e)
        {
            Symmetry oldSymmetrySetting = surfaceMeshModel.setting.SymmetrySetting;
            var edited = false;
            // With tanks loaded the user is warned, but the change below still goes ahead on the
            // external model.
            if(listSurfaceMeshModel.Count > 1)
            {
                MessageBox.Show("Symmetry setting is ignored when tanks are present!");
            }            
            // Each branch acts only when its own button sent the click, is checked, and differs
            // from the stored symmetry. On a cancel the warning helper has already refreshed the
            // buttons before the early return.
            if (sender == offSymmetricRadioButton && offSymmetricRadioButton.Checked)
            {
                if (oldSymmetrySetting != Symmetry.None)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Symmetry setting changed!") )
                        return;
                    edited = ChangeSymmetrySetting(Symmetry.None);
                }
            }
            else if (sender == xzSymmetricRadioButton && xzSymmetricRadioButton.Checked)
            {
                if (oldSymmetrySetting != Symmetry.XZSymmetricOnly)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Symmetry setting changed!") )
                        return;
                    edited = ChangeSymmetrySetting(Symmetry.XZSymmetricOnly);
                }
            }
            else if (sender == doubleSymmetryRadioButton && doubleSymmetryRadioButton.Checked)
            {// DoubleSymmetric
                if (oldSymmetrySetting != Symmetry.DoubleSymmetric)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Symmetry setting changed!") )
                        return;
                    edited = ChangeSymmetrySetting(Symmetry.DoubleSymmetric);
                }
            }
            else if (sender == yzSymmetricRadioButton && yzSymmetricRadioButton.Checked)
            {
                if (oldSymmetrySetting != Symmetry.YZSymmetricOnly)
                {
                    if ( GiveWarningIfMeshPresentReturnsCancel("Symmetry setting changed!") )
                        return;
                    edited = ChangeSymmetrySetting(Symmetry.YZSymmetricOnly);
                }
            }
            // ChangeSymmetrySetting already sets Modified when it returns true. UpdateViewState
            // runs regardless, so the radio buttons resync with the model.
            if (edited)
            {
                workspace.Modified = true;
            }
            UpdateViewState();
        }

        private void HelpTopicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The manual is looked up in a Doc folder one level above the folder that holds the
            // executing assembly.
            string pdfFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\Doc\HydroMesh_UM.pdf");
            try
            {
                // UseShellExecute opens the PDF with its associated viewer. A missing file or
                // viewer shows up as Win32Exception, which is the only exception handled here.
                Process.Start(new ProcessStartInfo(pdfFileName) { UseShellExecute = true });
            }
            catch (System.ComponentModel.Win32Exception )
            {
                MessageBox.Show("HydroMesh cannot find the user manual!");
            }
        }

        private void SurfaceEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are ignored until a model has been loaded.
            if (surfaceMeshModel == null)
            {
                return;
            }

            // Any modifier routes to the clipboard branch, which needs a selected
            // SurfaceMeshPatch. Only Ctrl alone counts, so Ctrl+Shift+C fails the exact Modifiers
            // test and does nothing. Other keys pressed with a modifier return at the default
            // case.
            if (e.Control || e.Shift || e.Alt)
            {
                var sel = surfaceEditor.GetSelectedObject<SurfaceMeshPatch>();
                if (sel != null)
                {
                    switch (e.KeyCode)
                    {
                        // CTRL-C for copy
                        case Keys.C:
                            if (e.Modifiers == Keys.Control)
                            {
                                // Copies the selected patch's settings to the clipboard. Ctrl+V
                                // applies them to whichever patch is selected at paste time, and
                                // only a successful apply marks the workspace and repaints.
                                SurfaceMeshPatchSerializer.SerializeIntoClipboard(sel);
                            }
                            break;
                        // CTRL-V for paste
                        case Keys.V:
                            if (e.Modifiers == Keys.Control)
                            {
                                if (SurfaceMeshPatchSerializer.ApplyClipboardSetting(sel))
                                {
                                    workspace.Modified = true;
                                    UpdateViewState();
                                    surfaceEditor.Invalidate();
                                }
                            }
                            break;
                        default:
                            return;
                    }
                }
            }
            else
            {
                // Unmodified letters act as toolbar shortcuts through PerformClick, so they run
                // the same handlers as the buttons. A disabled button ignores PerformClick, so its
                // shortcut is unavailable too. Letters not listed do nothing.
                switch (e.KeyCode)
                {
                    case Keys.P:
                        selectPatchToolBarButton.PerformClick();
                        break;
                    case Keys.S:
                        selectCurveToolBarButton.PerformClick();
                        break;
                    case Keys.D:
                        drawLinesToolBarButton.PerformClick();
                        break;
                    case Keys.F:
                        zoomToFitToolBarButton.PerformClick();
                        break;
                    case Keys.M:
                        mirrorModelToolBarButton.PerformClick();
                        break;
                    case Keys.L:
                        clearMeshToolBarButton.PerformClick();
                        break;
                    case Keys.A: // Switch active Area
                        switchActiveArea.PerformClick();
                        break;
                    case Keys.C: // Create patch
                        createPatchToolBarButton.PerformClick();
                        break;
                    case Keys.V: // Draw elliptical splitting curve.
                        drawEllipticalCurveButton.PerformClick();
                        break;
                    case Keys.G: // Glue/merge selected patches
                        mergeToolBarButton.PerformClick();
                        break;
                    case Keys.U: // Unmerge selected patch
                        unmergeToolBarButton.PerformClick();
                        break;
                }
            }
        }

        /// <summary>
        /// A node on a patch splitting curve is being dragged. This node moving preview result is shown on the mainview.
        /// </summary>
        private void SplitLineController_LineNodeChanged(object sender, LineNodeChangedEventArgs e)
        {
            // The controller supplies the curve, the node index, the new position and the change
            // type. The node's current position e.Curve[e.Index] is evaluated before the call, so
            // the editor receives both the old and the new point.
            surfaceEditor.UpdatePatchSplittingCurve(e.Curve, e.Index, e.Curve[e.Index], e.NewPosition, e.ChangeType);
            workspace.Modified = true;
        }

        private void SurfaceEditor_DragSplitLineNode(object sender, EventArgs e)
        {
            // The sender is the index of the dragged node, unboxed to int, so the split-line
            // panel's tree follows the drag.
            splitLineController.ShowSelectedNode((int)sender);
        }

        private void SurfaceEditor_ChangeCommitted(object sender, EventArgs e)
        {
            // A generic edit notification from the editor: mark the workspace dirty, then refresh
            // the save buttons and caption.
            workspace.Modified = true;
            UpdateViewState();
        }

        private void SurfaceEditor_OnChangeCorner(object sender, EventArgs e)
        {
            // Corner edits refresh the patch panel only when the selected patch is one of
            // RealizedPatches. Anything else returns without marking the workspace.
            var patch = surfaceEditor.GetSelectedObject<MeshPatchBase>();
            if (surfaceMeshModel.RealizedPatches.IndexOf(patch)<0)
            {
                return;
            }
            patchController.AttachPatch(patch);
            workspace.Modified = true;
            UpdateViewState();
        }

        /// <summary>
        /// Seleted object has been changed. Update selections, toolbars, menus etc.
        /// </summary>
        private void SurfaceEditor_SelectionChanged(object sender, EventArgs e)
        {
            // A selected patch takes priority over a selected curve. Exactly one patch shows the
            // patch panel. Several patches hide both panels, since AttachPatch takes a single
            // patch.
            var curve = surfaceEditor.GetSelectedObject<Polyline>();
            var patch = surfaceEditor.GetSelectedObject<MeshPatchBase>();
            var patches = surfaceEditor.GetSelectedObjects<MeshPatchBase>();
            if (patch != null)
            {
                if (patches.Count == 1)
                {
                    splitLineController.Visible = splitLineController.Enabled = false;
                    splitLineController.EnableRemove(false);
                    patchController.Visible = patchController.Enabled = true;
                    patchController.AttachPatch(patch);
                }
                else
                {
                    splitLineController.Visible = splitLineController.Enabled = false;
                    splitLineController.EnableRemove(false);
                    patchController.Visible = patchController.Enabled = false;
                }
            }
            else if (curve != null)
            {
                // Splitting curves and waterlines both use the split-line panel, but only
                // waterlines get the remove action. A curve in neither list leaves both panels as
                // they were.
                if (surfaceMeshModel.PatchSplittingCurves.Contains(curve))
                {
                    patchController.Visible = patchController.Enabled = false;
                    splitLineController.Visible = splitLineController.Enabled = true;
                    splitLineController.EnableRemove(false);
                    splitLineController.GenerateTreeNodes(curve);
                }
                else if (surfaceMeshModel.Waterlines.Contains(curve))
                {
                    patchController.Visible = patchController.Enabled = false;
                    splitLineController.Visible = splitLineController.Enabled = true;
                    splitLineController.EnableRemove(true);
                    splitLineController.GenerateTreeNodes(curve);
                }
            }
            else
            {
                patchController.Visible = patchController.Enabled = false;
                splitLineController.Visible = splitLineController.Enabled = false;
            }

            UpdateViewState();
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so exiting from the menu also goes through the save
            // prompt.
            Close();
        }

        private void OpenFileToolBarButton_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void SaveFileToolBarButton_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        /// <summary>
        /// Every tool button goes through SetTool, which also refreshes which tool button is shown
        /// checked.
        /// </summary>
        private void SelectToolBarButton_Click(object sender, EventArgs e)
        {
            SetTool(ToolSelectionMode.SelectPatch);
        }

        private void DrawLinesToolBarButton_Click(object sender, EventArgs e)
        {
            SetTool(ToolSelectionMode.DrawLineSplittingCurve);
        }

        private void DrawEllipticalCurveButton_Click(object sender, EventArgs e)
        {
            SetTool(ToolSelectionMode.DrawEllipticalSplittingCurve);
        }

        private void DeleteToolBarButton_Click(object sender, EventArgs e)
        {
            // Deletion is left to the editor. This handler sets no Modified flag itself.
            surfaceEditor.DeleteSelectedObject();
        }

        private void MergeToolBarButton_Click(object sender, EventArgs e)
        {
            // The editor's return value becomes the Modified flag directly. The toolbar and
            // caption are then refreshed.
            workspace.Modified = surfaceEditor.MergePatch();
            UpdateViewState();
        }

        private void UnmergeToolBarButton_Click(object sender, EventArgs e)
        {
            workspace.Modified = surfaceEditor.UnmergePatch();
            UpdateViewState();
        }

        private void ZoomToFitToolBarButton_Click(object sender, EventArgs e)
        {
            surfaceEditor.ZoomToFit();
        }

        private void MirrorModelToolBarButton_Click(object sender, EventArgs e)
        {
            // With CheckOnClick, the button's Checked state has already flipped when Click fires,
            // so Checked here is the requested state. Mirroring runs only if no mirrored patches
            // exist yet, and unchecking clears them. UpdateViewState then resets Checked from
            // MirroredPatches.Count, so the button ends up matching the model.
            if (mirrorModelToolBarButton.Checked)
            {
                if (surfaceMeshModel.MirroredPatches.Count == 0)
                {
                    surfaceEditor.MirrorPatches();
                }
            }
            else
            {
                surfaceEditor.ClearMirroredPatches();
            }
            UpdateViewState();
        }

        private void ClearMeshToolBarButton_Click(object sender, EventArgs e)
        {
            var answer = MessageBox.Show(
                "This action wipes all patches and starts new database, is that OK?",
                "New database?",
                MessageBoxButtons.OKCancel);
            if (answer != DialogResult.OK)
            {
                return;
            }
            // Deletes the saved database named after the workspace output name in the current
            // directory; an output name "ship" gives ship_fs.xml. It then reloads from the
            // defaults file with checkOldDatabase false, so defaults.FileName is opened instead. A
            // failed delete is reported, but the reload still runs. The reload skips the save
            // prompt, so the dialog above is the only confirmation, and a missing defaults file
            // leaves the current model in place.
            var dbName = workspace.OutputFileName + "_fs.xml";
            var pathDbName = Path.Combine(Environment.CurrentDirectory, dbName);
            if (File.Exists(pathDbName))
            {
                try
                {
                    File.Delete(pathDbName);
                }
                catch
                {
                    MessageBox.Show("Could not delete old database file.", "Error deleting database file", MessageBoxButtons.OK);
                }
            }
            FindAndUseDefaultFile(false);
        }

        private void CreatePatchToolBarButton_Click(object sender, EventArgs e)
        {
            SetTool(ToolSelectionMode.CreatePatch);
        }

        private void SwitchActiveAreaToolBarButton_Click(object sender, EventArgs e)
        {
            // The confirmation appears only when patches or mesh lines exist; otherwise answer
            // stays OK. The editor is reset before the area is switched. The workspace is marked
            // modified even when there was nothing to lose.
            var answer = DialogResult.OK;
            if (surfaceMeshModel.HasPatchesOrMeshLines())
            {
                answer = MessageBox.Show(
                    "This action will destroy all patches and mesh lines, ok?",
                    "New area selected",
                    MessageBoxButtons.OKCancel);
            }

            if (answer != DialogResult.OK)
            {
                return;
            }
            surfaceEditor.Reset();
            surfaceEditor.SwitchActiveArea();
            workspace.Modified = true;
            UpdateViewState();
        }

        private void SelectSplittingCurveToolBarButton_Click(object sender, EventArgs e)
        {
            SetTool(ToolSelectionMode.SelectCurve);
        }

        private void OpenFileMenuItem_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void SaveFileMenuItem_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // SaveIfModified returns true for Cancel or a failed save, which keeps the form open.
            e.Cancel = SaveIfModified();
        }

        private void TextBox_ValueCommitted(object sender, Controls.ValueCommittedEventArgs args)
        {
            // Double boxes are recognised by type, and any other sender is treated as an
            // IntegerTextBox. A sender of a different type would reach OnSubmit as null and match
            // neither box. Results that are not valid are dropped here.
            var sendingBox = sender as Controls.DoubleTextBox;
            if (sendingBox != null)
            {
                if (args.IsValid)
                {
                    OnSubmit(sendingBox, Convert.ToDouble(args.Result));
                }
            }
            else if (args.IsValid)
            {
                OnSubmit(sender as Controls.IntegerTextBox, Convert.ToInt32(args.Result));
            }
        }
        #endregion

        #region Private utility methods

        #region Surface mesh editing functionality

        /// <summary>
        /// Maps each box to the name string that ChangeChannelMeshResolution compares against, so
        /// the two sets of strings must stay identical.
        /// </summary>
        private void OnSubmit(Controls.IntegerTextBox textBox, int value)
        {
            if (textBox == longitudinalNumberBox)
                ChangeChannelMeshResolution("NumberOfLongitudinalMeshElements", value);
            else if (textBox == girthwiseNumberBox)
                ChangeChannelMeshResolution("NumberOfGirthwiseMeshElements", value);
        }

        /// <summary>
        /// Routes by box identity. Length, width and depth share ChangeSurfaceSize with a name key,
        /// while aspect ratio and radius have their own methods.
        /// </summary>
        private void OnSubmit(Controls.DoubleTextBox textBox, double value)
        {
            if (textBox != null)
            {
                if (textBox == aspectRatioTextBox)
                    SetAspectRatio(value);
                else if (textBox == radiusTextBox)
                    ChangeSurfaceRadius(value);
                else if (textBox == lengthTextBox)
                    ChangeSurfaceSize("Length", value);
                else if (textBox == widthTextBox)
                    ChangeSurfaceSize("Width", value);
                else if (textBox == depthTextBox)
                    ChangeSurfaceSize("Depth", value);
            }
        }
        #endregion
        /// <summary>
        /// Reads the model, the workspace and the editor, and writes only control properties.
        /// Handlers call it last, so the controls follow the model and never the other way round.
        /// </summary>
        private void UpdateViewState()
        {
            // Update menu and toolbar states
            circularRadioButton.Enabled = surfaceMeshModel != null;
            rectangularRadioButton.Enabled = surfaceMeshModel != null;
            offSymmetricRadioButton.Enabled = surfaceMeshModel != null;
            xzSymmetricRadioButton.Enabled = surfaceMeshModel != null;
            doubleSymmetryRadioButton.Enabled = surfaceMeshModel != null;
            yzSymmetricRadioButton.Enabled = surfaceMeshModel != null;
            aspectRatioTextBox.Enabled = surfaceMeshModel != null;
            checkAspectRatioButton.Enabled = (surfaceMeshModel != null && surfaceMeshModel.RealizedPatches.Count > 0);
            // These Enabled values read the radio buttons' Checked state as it stands on entry.
            // The Checked values are re-derived from the model further down.
            radiusTextBox.Enabled = circularRadioButton.Checked;
            lengthTextBox.Enabled = rectangularRadioButton.Checked;
            widthTextBox.Enabled = rectangularRadioButton.Checked;

            drawLinesToolBarButton.Enabled = surfaceMeshModel != null;
            drawEllipticalCurveButton.Enabled = surfaceMeshModel != null;
            selectCurveToolBarButton.Enabled = surfaceMeshModel != null;
            zoomToFitToolBarButton.Enabled = surfaceMeshModel != null;
            // Mirroring needs a model, a symmetry that passes IsXZsymmetric, and at least one
            // realized patch.
            mirrorModelToolBarButton.Enabled = (surfaceMeshModel != null && surfaceMeshModel.SymmetrySetting.IsXZsymmetric() && surfaceMeshModel.RealizedPatches.Count > 0);
            clearMeshToolBarButton.Enabled = surfaceMeshModel != null;

            eraseToolBarButton.Enabled = surfaceMeshModel != null && surfaceEditor.HasSelection;
            selectPatchToolBarButton.Enabled = surfaceMeshModel != null;
            createPatchToolBarButton.Enabled = surfaceMeshModel != null;
            switchActiveArea.Enabled = surfaceMeshModel != null;
            mergeToolBarButton.Enabled = surfaceEditor.CanMerge();
            unmergeToolBarButton.Enabled = surfaceEditor.CanUnmerge();

            // The boundary buttons are driven from the model's SurfaceBoundaryType, and with no
            // model both are cleared. The circle-center group is shown only for a loaded circular
            // boundary.
            circularRadioButton.Checked = surfaceMeshModel != null ? surfaceMeshModel.SurfaceBoundaryType == SurfaceBoundaryType.Circular : false;
            rectangularRadioButton.Checked = surfaceMeshModel != null ? surfaceMeshModel.SurfaceBoundaryType == SurfaceBoundaryType.Rectangular : false;
            if (rectangularRadioButton.Checked || surfaceMeshModel == null)
            {
                // Hide Center of circle setting for Rectangular type.
                circleCenterGroupBox.Visible = false;
            }
            else
            {
                circleCenterGroupBox.Visible = true;
            }
            // Off is also set for YZSymmetricOnly. The buttons share one group box, so setting Checked
            // to true clears the others. The YZ assignment comes later, which leaves YZ
            // checked.
            offSymmetricRadioButton.Checked = surfaceMeshModel != null ? (surfaceMeshModel.SymmetrySetting == Symmetry.None || surfaceMeshModel.SymmetrySetting == Symmetry.YZSymmetricOnly) : false;
            xzSymmetricRadioButton.Checked = surfaceMeshModel != null ? surfaceMeshModel.SymmetrySetting == Symmetry.XZSymmetricOnly : false;
            yzSymmetricRadioButton.Checked = surfaceMeshModel != null ? surfaceMeshModel.SymmetrySetting == Symmetry.YZSymmetricOnly : false;
            doubleSymmetryRadioButton.Checked = surfaceMeshModel != null ? surfaceMeshModel.SymmetrySetting == Symmetry.DoubleSymmetric : false;
            // The radius bound depends on the symmetry. Double-symmetric requires more than 1
            // vessel length and every other setting more than 0.5, so a typed radius of 0.8 is
            // accepted unless the model is double-symmetric. The predicate is reassigned on every
            // refresh, so it follows symmetry changes.
            if ( doubleSymmetryRadioButton.Checked)
            {
                radiusTextBox.ErrorMessage = string.Format(LargerThanOneMessage, "Surface radius");
                radiusTextBox.Predicate = value => value > 1;
            }
            else
            {
                radiusTextBox.ErrorMessage = string.Format(LargerThanHalfMessage, "Surface radius");
                radiusTextBox.Predicate = value => value > 0.5;
            }

            // With no model both center buttons are cleared.
            atZeroRadioButton.Checked = (surfaceMeshModel != null) && (surfaceMeshModel.setting.CenterOfCircle == CircleCenter.AtZero);
            structureCenterRadioButton.Checked = (surfaceMeshModel != null) && (surfaceMeshModel.setting.CenterOfCircle == CircleCenter.CenterOfStructure);

            // Keeps the mirror toggle consistent with the model after
            // MirrorModelToolBarButton_Click flips it.
            mirrorModelToolBarButton.Checked = surfaceMeshModel != null ? surfaceMeshModel.MirroredPatches.Count > 0 : false;

            helpMesssageStatusBarLabel.Visible = surfaceMeshModel != null;
            coordinateXStatusBarLabel.Visible = surfaceMeshModel != null;
            coordinateYStatusBarLabel.Visible = surfaceMeshModel != null;
            

            // Show radius for circular else channel lenght/width/depth
            channelSizeGroupBox.Enabled = rectangularRadioButton.Checked;
            // A rectangular boundary shows the channel size and channel resolution groups, and a
            // circular one shows the radius group. Exactly one of the two layouts is visible
            // whenever a boundary button is checked.
            channelSizeGroupBox.Visible = rectangularRadioButton.Checked;
            surfaceSizeGroupBox.Enabled = circularRadioButton.Checked;
            surfaceSizeGroupBox.Visible = circularRadioButton.Checked;
            patchController.UpdateStretchMethodView();

            // Show mesh resolution group in the top for rectangular
            channelMeshResolutionGroupBox.Enabled = rectangularRadioButton.Checked;
            channelMeshResolutionGroupBox.Visible = rectangularRadioButton.Checked;
            
            // The boundary, aspect-ratio and symmetry groups depend only on whether a model is
            // loaded. The surface-size group is set again here, so it is also hidden when no model
            // exists.
            boundaryShapeGroupBox.Visible = surfaceMeshModel != null;
            boundaryShapeGroupBox.Enabled = surfaceMeshModel != null;
            
            aspectRatioGroupBox.Visible = surfaceMeshModel != null;
            SymmetrySettingGroupBox.Visible = surfaceMeshModel != null;
            surfaceSizeGroupBox.Visible = surfaceMeshModel != null && circularRadioButton.Checked;
            surfaceSizeGroupBox.Enabled = surfaceMeshModel != null && circularRadioButton.Checked;
            if (surfaceMeshModel != null)
            {
                // The boxes are refilled from the model on every refresh, which replaces whatever
                // was typed with the stored value. Element counts go through the double overload
                // of ParserHelper.Format.
                aspectRatioTextBox.Text = ParserHelper.Format(surfaceMeshModel.MinimumAspectRatio);
                radiusTextBox.Text = ParserHelper.Format(surfaceMeshModel.SurfaceRadius);
                widthTextBox.Text = ParserHelper.Format(surfaceMeshModel.ChannelWidth);
                lengthTextBox.Text = ParserHelper.Format(surfaceMeshModel.ChannelLength);
                depthTextBox.Text = ParserHelper.Format(surfaceMeshModel.ChannelDepth);

                // Channel Mesh Resolution
                longitudinalNumberBox.Text = ParserHelper.Format((double)surfaceMeshModel.NumberOfLongitudinalElements);
                girthwiseNumberBox.Text = ParserHelper.Format((double)surfaceMeshModel.NumberOfGirthwiseElements);

                // At most one tool button is checked, namely the one matching the editor's current
                // SelectionMode.
                selectPatchToolBarButton.Checked = surfaceEditor.SelectionMode == ToolSelectionMode.SelectPatch;
                drawLinesToolBarButton.Checked = surfaceEditor.SelectionMode == ToolSelectionMode.DrawLineSplittingCurve;
                selectCurveToolBarButton.Checked = surfaceEditor.SelectionMode == ToolSelectionMode.SelectCurve;
                createPatchToolBarButton.Checked = surfaceEditor.SelectionMode == ToolSelectionMode.CreatePatch;
                drawEllipticalCurveButton.Checked = surfaceEditor.SelectionMode == ToolSelectionMode.DrawEllipticalSplittingCurve;
            }
            // Set Caption of the main form
            if (workspace == null)
            {
                // Without a workspace, saving is disabled and the caption shows only the version.
                saveFileMenuItem.Enabled = saveFileToolBarButton.Enabled = false;
                Text = string.Format("HydroMeshSetup {0}", GetVersionInfo());
            }
            else
            {
                // The save controls follow Modified, and unsaved changes add an asterisk to the
                // caption, for example "HydroMeshSetup 2.3 - ship.xml*".
                saveFileMenuItem.Enabled = saveFileToolBarButton.Enabled = workspace.Modified;
                var fileName = Path.GetFileName(workspace.FileName);
                Text = string.Format("HydroMeshSetup {0} - {1}{2}", GetVersionInfo(), fileName, (workspace.Modified ? "*" : string.Empty));
            }
        }
                /// <summary>
        /// Get the version information.
        /// </summary>
        private static string GetVersionInfo()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}", version.Major, version.Minor);
        }

        /// <summary>
        /// Sets tool for changing the user input to surfaceEditor
        /// </summary>
        /// <param name="mouseTool">Selected tool for drawing curves, patches or selecting a patch</param>
        private void SetTool(ToolSelectionMode mouseTool)
        {
            // Show help message.
            ShowHelpMessage(mouseTool);
            // Order matters: the status help text first, then the editor's mode, then
            // UpdateViewState, so the checked tool button matches the new SelectionMode.
            surfaceEditor.SetTool(mouseTool);
            UpdateViewState();
            Invalidate();
        }

        /// <summary>
        /// Open file dialog and call OpenFile.
        /// </summary>
        private void OpenFile()
        {
            // Cancel at the save prompt, or a save that fails, stops the open.
            if (this.SaveIfModified())
                return;

            // The dialog is disposed by the using block. The catch covers failures from the dialog
            // and from the steps of OpenFile(string) that follow the file read, since the read
            // itself reports its own errors.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                try
                {
                    dlg.Filter = "Hull mesh files |*_dry.ssg|Free surfaceMeshModel setting file (*.xml)|*.xml|Sesam interface file (*.FEM)|*.FEM|Section model (*.pln) | *.pln";
                    dlg.DefaultExt = ".ssg";
                    dlg.Title = "Open mesh setting file";
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        OpenFile(dlg.FileName);
                    }
                }
                catch (Exception)
                {
                    // Only the last backslash-separated segment of the path is shown, for example
                    // "ship_dry.ssg".
                    String[] SplitFile = dlg.FileName.Split('\\');
                    MessageBox.Show(
                        "Failed opening: " + SplitFile[SplitFile.Length - 1] + "." +
                        "\n" + "Please verify that default file and model file are ok.",
                        "Error reading input",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Open file and display user interface according to the settings in the file.
        /// </summary>
        private void OpenFile(string fileName)
        {
            // The loaded models and their workspace stay until the file gives a model.
            var opened = new Workspace(fileName);
            // Read errors are reported and leave the form unchanged. The narrower
            // NoWaterlineException handler sits before the general Exception handler, as C#
            // requires.
            List<SurfaceMeshModel> models;
            try
            {
                models = opened.OpenFile();
            }
            catch (NoWaterlineException exc)
            {
                MessageBox.Show(
                    exc.Message, 
                    "No waterline",
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                return;
            }
            catch (Exception exc)
            {
                MessageBox.Show(
                    "Error load file: " + fileName + "." + Environment.NewLine + exc.Message,
                    "Error reading input",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            // A null or empty list, or any null entry, aborts before the current workspace or
            // models are replaced.
            if (models == null || models.Count == 0 || models.Contains(null))
            {
                MessageBox.Show("Unable to create the surface mesh. Please verify the model!");
                return;
            }
            workspace = opened;
            listSurfaceMeshModel = models;

            // Fill the selection box.
            surfaceSelectionComboBox1.Items.Clear();
            // Combo index i maps to listSurfaceMeshModel[i]. "External" takes index 0, so tank i
            // lands at item i, which is what the suffix below relies on.
            surfaceSelectionComboBox1.Items.Add("External");
            // Empty lists were already rejected above, so only a missing external waterline can
            // take this branch. Then no tank entries are added, and the combo lists only External.
            if(listSurfaceMeshModel.Count == 0 || listSurfaceMeshModel[0].Waterlines.Count == 0)
            {
                MessageBox.Show("Unable to create the surface mesh. Please verify the model!");
            }
            else
            {                
                // Tank entries are named by index, for example "Tank 2". Tanks without waterlines
                // get a suffix but stay in the list, and SurfaceSelectionChanged refuses them when
                // chosen.
                for (int i = 1; i < listSurfaceMeshModel.Count; i++)
                {
                    surfaceSelectionComboBox1.Items.Add("Tank " + i);
                    if (listSurfaceMeshModel[i].Waterlines.Count == 0)
                    {
                        surfaceSelectionComboBox1.Items[i] += " (does not contain freesurface)";
                    }
                }
            }
            // Activate external selection.
            surfaceSelectionComboBox1.SelectedIndex = 0;
            // The list holds at least the external model here.
            surfaceMeshModel = listSurfaceMeshModel[0];
            // Set the surfaceMeshModel for the tank according to the default selection.
            workspace.Modified = surfaceMeshModel.IsWaterlinesRecreated;
            // Modified, assigned just above, is set outright rather than or-ed as in
            // SurfaceSelectionChanged, so a freshly opened file starts clean unless its waterlines
            // were recreated. Update repaints the invalidated areas at once, before the view state
            // is refreshed.
            surfaceEditor.Attach(surfaceMeshModel); 
            Update();
            UpdateViewState();
        }

        /// <summary>
        /// Open file dialog and save to file.
        /// </summary>
        private bool SaveFile()
        {
            // Returns true only when a write happened and succeeded. SaveIfModified and the export
            // use this to decide whether to go on. A successful write clears Modified, and a
            // failed write leaves it set.
            if (workspace !=null && surfaceMeshModel != null)
            {
                // Saving needs at least one realized patch and a false result from CheckPatches.
                // Otherwise nothing is written and false is returned, as after a failed write.
                var saveOk = !surfaceEditor.CheckPatches() && (surfaceMeshModel.RealizedPatches.Count > 0);
                if (saveOk)
                {
                    // The whole list is written, tanks included, not only the model on screen.
                    saveOk = workspace.SaveFile(listSurfaceMeshModel);
                    workspace.Modified = !saveOk;
                }
                UpdateViewState();
                return saveOk;
            }
            return false;
        }

        /// <summary>
        /// Parse command line arguments.
        /// </summary>
        private void ParseCommandLineArgs_General(string[] args)
        {
            // Arguments are matched by suffix in a fixed priority, not by position: .xml, then
            // _dry.ssg, then .fem, then .pln. With arguments "hull_dry.ssg setting.xml" and both
            // files present, setting.xml is opened. If nothing matches, the message at the end is
            // shown.
            List<string> argsList = args.ToList();

            if (argsList.Count == 0)
            {
                FindAndUseDefaultFile();
                return;
            }

            string fileName;

            if (IsFileNameValid(argsList, ".xml", out fileName))
            {
                this.OpenFile(fileName);
                return;
            }

            if (IsFileNameValid(argsList, "_dry.ssg", out fileName))
            {
                this.OpenFile(fileName);
                return;
            }

            if (IsFileNameValid(argsList, ".fem", out fileName))
            {
                this.OpenFile(fileName);
                return;
            }

            if (IsFileNameValid(argsList, ".pln", out fileName))
            {
                this.OpenFile(fileName);
                return;
            }

            MessageBox.Show("Please check the input command line.");
        }

        /// <summary>
        /// exampled: inputFileName.EndsWith(".xml", true, null) 
        /// inputFileName.EndsWith("_dry.ssg", true, null)
        /// </summary>
        private bool IsFileNameValid(List<string> argsList, string fileType, out string fileName)
        {
            // EndsWith with ignoreCase true and a null culture compares case-insensitively using
            // the current culture, so "SHIP.FEM" matches ".fem". Files that do not exist are
            // skipped, and among several matches the first in argument order wins. fileName is
            // null when nothing matches.
            var matchingFiles = argsList.Where(x => x.EndsWith(fileType, true, null) && File.Exists(x)).ToList();

            fileName = matchingFiles.Any() ? matchingFiles.First() : null;
            return matchingFiles.Any();
        }

        /// <summary>
        /// Locate and use 'defaults' file to set up application.
        /// </summary>
        private void FindAndUseDefaultFile(bool checkOldDatabase = true)
        {
            // "defaults" is a relative path with no extension, resolved against the current
            // working directory. Without it the method returns silently and no model is loaded.
            var filePath = "defaults";
            if (!File.Exists(filePath))
            {
                return;
            }
            DefaultValues defaults;
            try
            {
                defaults = DefaultsReader.ReadDefaultValues(filePath);
            }
            catch (Exception exc)
            {
                MessageBox.Show(
                    "Errors when read default file." + Environment.NewLine + exc.Message,
                    "Error reading input",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // Prefers a previously saved database. A prefix "ship" gives "ship_fs.xml", which is
            // used when checkOldDatabase is true and that file exists; otherwise the defaults'
            // FileName is used. ClearMeshToolBarButton_Click passes false, so its reload always
            // starts from defaults.FileName.
            var oldDatabaseFileName = defaults.FilePrefix + "_fs.xml";
            oldDatabaseFileName = checkOldDatabase && File.Exists(oldDatabaseFileName) ? oldDatabaseFileName : defaults.FileName;
            if (!File.Exists(oldDatabaseFileName))
            {
                MessageBox.Show("Specified file " + oldDatabaseFileName + " doesn't exist.");
                return;
            }
            try
            {
                // OpenFile(string) reports its own read errors. This catch covers anything thrown
                // after the read.
                this.OpenFile(oldDatabaseFileName);
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to load input file specified on default file: " + oldDatabaseFileName + ".");
            }
        }

        /// <summary>
        /// Updates the selected surfaceMeshModel patch
        /// </summary>
        private void OnPatchEditCompleted(string name, object value)
        {
            // Called by patchController with a property name and its new value. The patch's
            // current values are copied to locals, the named one is replaced, and all of them go
            // to surfaceEditor.UpdatePatch in one call, which reports whether anything changed.
            // Names handled through other editor methods still reach UpdatePatch, with the other
            // values unchanged.
            if (surfaceMeshModel == null)
            {
                return;
            }
            var patch = surfaceEditor.GetSelectedObject<SurfaceMeshPatch>();
            if (patch != null)
            {
                var radialA = patch.RadialA;
                var radialC = patch.RadialC;
                var circumferentialA = patch.CircumferentialA;
                var circumferentialC = patch.CircumferentialC;
                var rows = patch.Rows;
                var cols = patch.Columns;
                var mpNumber = patch.MpNumber;

                switch (name)
                {
                    case "RadialA":
                        radialA = Convert.ToDouble(value);
                        break;
                    case "RadialC":
                        radialC = Convert.ToDouble(value);
                        break;
                    case "CircumferentialA":
                        circumferentialA = Convert.ToDouble(value);
                        break;
                    case "CircumferentialC":
                        circumferentialC = Convert.ToDouble(value);
                        break;
                    case "Rows":
                        // The patch stores one more than the value typed into the editor, so
                        // entering 4 stores Rows = 5. Columns follows the same rule. Keep
                        // this offset if the editor or the patch changes.
                        rows = Convert.ToInt32(value) + 1;
                        break;
                    case "Columns":
                        cols = Convert.ToInt32(value) + 1;
                        break;
                    case "MpIndex":
                        mpNumber = Convert.ToInt32(value);
                        break;
                    case "BoundaryConditions":
                        surfaceEditor.UpdatePatchBoundaryConditions();
                        workspace.Modified = true;
                        UpdateViewState();
                        break;
                    case "PatchBoundaryStretchMethod":
                        surfaceEditor.UpdatePatchBoundaryConditions();
                        workspace.Modified = true;
                        UpdateViewState();
                        break;
                    case "RotatePatch":
                        surfaceEditor.RotatePatch(Convert.ToInt32(value));
                        workspace.Modified = true;
                        UpdateViewState();
                        break;
                    case "Algorithm":
                        // The value arrives boxed as the enum. Only a real change of algorithm
                        // reaches the editor.
                        var newValue = (MeshingAlgorithmOptions)value;
                        if ( newValue != patch.Algorithm)
                        {
                            surfaceEditor.UpdateMeshingAlgorithm(newValue);
                            workspace.Modified = true;
                            UpdateViewState();
                        }
                        break;
                }
                if (surfaceEditor.UpdatePatch(rows, cols, radialA, radialC, circumferentialA, circumferentialC, mpNumber))
                {
                    workspace.Modified = true;
                    UpdateViewState();
                }
            }
        }

        /// <summary>
        /// Change the radius of the surface. Called when value is commited.
        /// </summary>
        private void ChangeSurfaceRadius(double value)
        {
            // A value within MathUtil.IsClose of the current radius counts as unchanged, so
            // recommitting the displayed, formatted radius neither prompts nor rebuilds. On a
            // cancel, UpdateViewState writes the stored radius back into the box.
            if (!MathUtil.IsClose(surfaceMeshModel.SurfaceRadius, value))
            {
                if (surfaceMeshModel.HasPatchesOrMeshLines())
                {
                    var answer = MessageBox.Show(
                        "This action will destroy all patches and mesh lines, ok?",
                        "Radius changed",
                        MessageBoxButtons.OKCancel);
                    if (answer != DialogResult.OK)
                    {
                        UpdateViewState();
                        return;
                    }
                }
                
                surfaceEditor.ChangeSurfaceRadius(value);
                workspace.Modified = true;
                UpdateViewState();
            }
        }

        /// <summary>
        /// Change the channel mesh resolution. Called when textbox value is commited.
        /// </summary>
        private void ChangeChannelMeshResolution(string name, int value)
        {
            // The name strings come from OnSubmit. The editor's return value decides whether
            // anything counts as edited, and an unknown name leaves edited false.
            var edited = false;
            if (name == "NumberOfLongitudinalMeshElements")
            {
                edited = surfaceEditor.ChangeNumberOfLongitudinalMeshElements(value);
                
            }
            else if (name == "NumberOfGirthwiseMeshElements")
            {
                edited = surfaceEditor.ChangeNumberOfGirthwiseMeshElements(value);                
            }
            if (edited)
            {
                workspace.Modified = true;
                UpdateViewState();
            }
        }

        /// <summary>
        /// Change the channel size.
        /// </summary>
        private void ChangeSurfaceSize(string name, double value)
        {
            // Only a change the editor reports marks the workspace and refreshes. An unknown name
            // leaves edited false.
            bool edited = false;
            if (name == "Length")
            {
                edited = surfaceEditor.ChangeChannelLength(value);
            }
            else if (name == "Width")
            {
                edited = surfaceEditor.ChangeChannelWidth(value);
            }
            else if (name == "Depth")
            {
                edited = surfaceEditor.ChangeChannelDepth(value);
            }
            if (edited)
            {
                workspace.Modified = true;
                UpdateViewState();
            }
        }

        /// <summary>
        /// Set the minimum aspect ratio.
        /// </summary>
        private void SetAspectRatio(double value)
        {
            // The editor applies the value and reports a change. A false return leaves the flag
            // and the controls as they are.
            if ( surfaceEditor.SetMinimumAspectRatio(value) )
            {
                workspace.Modified = true;
                UpdateViewState();
            }
        }

        /// <summary>
        /// Saves if the model has been modified.
        /// </summary>
        /// <returns>True if user cancels.</returns>
        private bool SaveIfModified()
        {
            // Returns true when the caller must stop. The prompt appears only when a workspace and
            // a model exist and Modified is set. Yes goes on only if the save succeeds, No goes on
            // and discards the edits, and Cancel stops.
            if (workspace != null && surfaceMeshModel != null && workspace.Modified)
            {
                var result = MessageBox.Show("The free surface mesh settings have been changed. Do you want to save?",
                    this.Text,
                    MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {

                    if (SaveFile())
                    {
                        return false;
                    }
                    // Nothing was saved: cancel, so the changes are not lost.
                    return true;
                }
                else if (result == DialogResult.Cancel)
                {
                    return true;
                }
            }
            return false;
        }

        private void SurfaceEditor_EllipticalCurveDrawingStatusChanged(object sender, EllipticalCurveDrawingStatusChangedEventArgs e)
        {
            // The status bar steps through the three-point elliptical arc input. After the start
            // point it asks for the end point, and after the end point it asks for a point on the
            // curve. Any other status returns to asking for a start point.
            switch (e.Status)
            {
                case EllipticalCurveDrawingStatus.StartingPointSpecified:
                    helpMesssageStatusBarLabel.Text = Resources.SpecifyEndingPoint;
                    break;
                case EllipticalCurveDrawingStatus.EndingPointSpecified:
                    helpMesssageStatusBarLabel.Text = Resources.SpecifyPointOnCurve;
                    break;
                default:
                    helpMesssageStatusBarLabel.Text = Resources.SpecifyStartingPoint;
                    break;
            }
        }

        private void ShowHelpMessage(ToolSelectionMode mode)
        {
            // Modes not listed here, such as SelectCurve, leave the previous help text in place.
            switch (mode)
            {
                case ToolSelectionMode.DrawLineSplittingCurve:
                    helpMesssageStatusBarLabel.Text = Resources.DrawModeHelpMessage;
                    break;
                case ToolSelectionMode.CreatePatch:
                    helpMesssageStatusBarLabel.Text = Resources.CreatePatchHelpMessage;
                    break;
                case ToolSelectionMode.SelectPatch:
                    helpMesssageStatusBarLabel.Text = Resources.PatchModeHelpMessage;
                    break;
                case ToolSelectionMode.DrawEllipticalSplittingCurve:
                    helpMesssageStatusBarLabel.Text = Resources.SpecifyStartingPoint;
                    break;
            }
        }

        private void checkAspectRatioButton_Click(object sender, EventArgs e)
        {
            // The result is not used here; only CheckPatches' own effects remain. SaveFile uses
            // the same call as a gate.
            surfaceEditor.CheckPatches();
        }

        /// <summary>
        /// Event handler when external/internal surfaces are switched.
        /// </summary>
        private void SurfaceSelectionChanged(object sender, EventArgs e)
        {
            // Index 0 is the external surface. A tank hides panel1, so the boundary, symmetry,
            // size and resolution settings, which rebuild slot 0, cannot be edited while a tank is
            // shown.
            int selectedIndex = surfaceSelectionComboBox1.SelectedIndex;
            if(selectedIndex != 0)
            {
                // Disable all modifications available from the tool bar.
                panel1.Visible = false;
            }
            else
            {
                // Enable all modifications available from the tool bar.
                panel1.Visible = true;
            }            
            // A surface without waterlines cannot be edited, so the user is told why and the
            // selection falls back to External. Assigning index 0 raises this event again for the
            // external model, unless the selection was already 0.
            if (listSurfaceMeshModel.Count == 0 || listSurfaceMeshModel[selectedIndex].Waterlines.Count == 0)
            {
                
                if (listSurfaceMeshModel.Count == 0 || (listSurfaceMeshModel.Count == 1 && selectedIndex == 0))
                {
                    MessageBox.Show("Unable to create the surface mesh. Please verify the model!");
                }
                else
                {
                    MessageBox.Show("Tank " + selectedIndex + " does not contain freesurface!");
                }
                surfaceSelectionComboBox1.SelectedIndex = 0;
                return;
            }

            surfaceMeshModel = listSurfaceMeshModel[selectedIndex];
            
            // Set the surfaceMeshModel for the tank according to the default selection. Edits not
            // yet saved stay marked.
            workspace.Modified |= surfaceMeshModel.IsWaterlinesRecreated;
            surfaceEditor.Attach(surfaceMeshModel);            
            // Shows the selected surface's Z level, with three decimals, beside the cursor's X and
            // Y.
            coordinateZStatusBarLabel.Text = string.Format("Z={0}",ParserHelper.FormatDouble("0.000",surfaceMeshModel.Zlevel));
            Update();
            UpdateViewState();
        }

        private void ExportSurfaceMesh_MouseClick(object sender, MouseEventArgs e)
        {
            // The prefix must parse as an integer from 1 to 999. "73", the designer default,
            // passes, while "0", "1000" and "7a" are rejected before anything is saved.
            var strPrefix = femFilePrefixTextBox.Text;
            int femFilePrefix = 73;
            if (!int.TryParse(strPrefix, out femFilePrefix) || femFilePrefix > 999 || femFilePrefix < 1)
            {
                MessageBox.Show(
                    "Invalid value for fem file prefix: " + strPrefix + ".\nPlease use a number between 1 and 999.",
                    "Error exporting surface mesh!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // The export reads workspace.FileName from disk, so the current settings must be saved
            // first. A false here means there was no model, the patch check failed, no patch
            // exists, or the write failed.
            if (!SaveFile())
            {
                MessageBox.Show(
                    "Please verify that a mesh has been created.",
                    "Error exporting surface mesh!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            try
            {
                // CreateMeshFiles receives the saved file's path, the prefix and a true flag. Any
                // exception it throws is reported, and the save above stays in effect.
                ModelMesher.CreateMeshFiles(workspace.FileName, femFilePrefix, true);
                MessageBox.Show("Mesh exported.",
                    "FEM files created.",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                MessageBox.Show(
                    "Mesh created, however unable to export FEM file.",
                    "Error exporting surface mesh!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the about box once the modal dialog closes.
            using (var aboutBox = new AboutBox())
                aboutBox.ShowDialog();
        }
        #endregion
    }
}
