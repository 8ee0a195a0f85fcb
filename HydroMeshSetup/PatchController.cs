/*
 * Edits the settings of one mesh patch in a tabbed panel and reports each accepted change to a
 * host through PatchEditCompleted as a name and a value. AttachPatch loads a patch into the
 * controls: mesh size, corner points, Poisson parameters, algorithm, edge grid and stretch-method
 * radios. For a SurfaceMeshPatch it also keeps the patch in currentlyEditingPatch, which the
 * button, grid, combo and radio handlers later read and write. For the radial and circumferential
 * parameters, validated text boxes and trackbars mirror each other, with every value except radial
 * A held in tenths on its bar. Handlers are detached around programmatic loads so that loading is
 * not reported as an edit, and one shared error flag blocks tab switches until a failed entry is
 * corrected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using HydroMeshSetup.Controls;

namespace HydroMeshSetup
{
    /// <summary>
    /// Settings panel for one patch. Every accepted change is reported through PatchEditCompleted
    /// as a name and a value, and most edits leave applying the change to the host. The stretch
    /// method and the stretch directions are the exceptions: they are also written to the patch
    /// here.
    /// </summary>
    public class PatchController : UserControl
    {
        /// <summary>
        /// The host receives an edit name such as "Columns", "RadialC" or "RotatePatch" and a
        /// value. The value is null for edits that only signal that something changed, such as
        /// "BoundaryConditions" and "PatchBoundaryStretchMethod".
        /// </summary>
        public delegate void PatchEditCompletedEventHandler(string name, object value);
        public event PatchEditCompletedEventHandler PatchEditCompleted;
        /// <summary>
        /// Raised with the selected edge row index, or -1 for none, passed as the sender rather
        /// than the grid. The EventArgs carry nothing.
        /// </summary>
        public event EventHandler SelectedEdgesChanged;

        /// <summary>
        /// Trackbars hold only integers, so scaled values are kept in tenths. For example, the C
        /// bars run -150..150, which stands for -15.0..15.0. Radial A is not scaled: its bar value
        /// is the value itself.
        /// </summary>
        private const double TRACK_SCALER = 10;
        /// <summary>
        /// Set only by AttachPatch and only for a SurfaceMeshPatch. Attaching null or a plain
        /// MeshPatchBase leaves it pointing at the previous patch. The radio handlers use it
        /// without a null check, so they expect a patch to have been attached before a radio
        /// changes.
        /// </summary>
        private SurfaceMeshPatch currentlyEditingPatch;
        /// <summary>
        /// Starts at -1 so the first rotate click steps it to 0.
        /// </summary>
        private int patchRotateIndex = -1;
        /// <summary>
        /// Shared by every validated text box, so it reflects only the most recent commit. While it
        /// is set, tab changes are cancelled.
        /// </summary>
        private bool hasError;

        public PatchController()
        {
            // Must run first: the configure steps below read the designer's trackbar Minimum and
            // Maximum and wire handlers on controls created here.
            InitializeComponent();

            // Configure Radial and Circumferential parameters
            ConfigureRadialParameters();
            // Follows the same scheme as the radial setup, except that both circumferential values
            // are scaled by TRACK_SCALER.
            ConfigureCircumferentialParameters();

            // Configure rows and columns
            this.columnsTextBox.ErrorMessage = $"Columns should be larger than or equal to 1";
            // The boxes show Rows and Columns minus one (see SetMeshSize), e.g. a patch with
            // Columns 11 shows 10. The committed number is passed on exactly as typed.
            this.columnsTextBox.Predicate = (value) => value >= 1;
            // A failed commit sets hasError and reports nothing. Because the flag is shared, a
            // later valid commit in any validated box clears it again.
            this.columnsTextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                    OnEditCompleted("Columns", a.Result);
            };
            this.rowsTextBox.ErrorMessage = $"Rows should be larger than or equal to 1";
            this.rowsTextBox.Predicate = (value) => value >= 1;
            this.rowsTextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                    OnEditCompleted("Rows", a.Result);
            };

            // Unlike Rows and Columns, zero is accepted here.
            this.mpNumberTextBox.ErrorMessage = "MpIndex should be an integer, which is >= 0";
            this.mpNumberTextBox.Predicate = (value) => value >= 0;
            this.mpNumberTextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                {
                    OnEditCompleted("MpIndex", a.Result);
                }
            };
            // The handler above reports each commit once; the designer's TextChanged hook would
            // add another one on every change of the text.
            this.mpNumberTextBox.TextChanged -= mpNumberTextBox_TextChanged;

            // Configure grid
            this.patchSettingTabControl.Selecting += PatchSettingTabControl_Selecting;
            // Selecting can veto a switch while hasError is set; SelectedIndexChanged acts only
            // after a switch has gone through.
            this.patchSettingTabControl.SelectedIndexChanged += PatchSettingTabControl_SelectedIndexChanged;
            // Only the designer columns are used; they bind through their DataPropertyName.
            this.boundaryConditionsDataGridView.AutoGenerateColumns = false;
            // The self-committing cell pushes a direction change to the patch as soon as it is
            // picked, not when the cell loses focus.
            this.stretchDirectionColumn.CellTemplate = new SelfCommitableComboBoxCell();
            // The drop-down lists the enum members in declaration order.
            this.stretchDirectionColumn.DataSource = Enum.GetValues(typeof(StretchDirection));
            // Cell values must convert to StretchDirection, or the DataError handler swallows
            // them.
            this.stretchDirectionColumn.ValueType = typeof(StretchDirection);
            // These grid handlers are wired once for the life of the control. AttachPatch and
            // SelectPatchEdge only toggle SelectionChanged.
            this.boundaryConditionsDataGridView.DataBindingComplete += BoundaryConditionsDataGridView_DataBindingComplete;
            this.boundaryConditionsDataGridView.CellValueChanged += BoundaryConditionsDataGridView_CellValueChanged;
            this.boundaryConditionsDataGridView.DataError += BoundaryConditionsDataGridView_DataError;

            this.UseGrowthRatio.CheckedChanged += (o, e) =>
            {
                // This runs both when the radio is checked and when it is unchecked. The edit is
                // reported only on the checked side, so one switch reports once.
                this.StretchGrowthRatioColumn.Visible = (o as RadioButton).Checked;
                this.currentlyEditingPatch.StretchMethod = StretchMethod.GrowthRatio;
                if ((o as RadioButton).Checked)
                    OnEditCompleted("PatchBoundaryStretchMethod", null);
            };

            // Counterpart of the growth-ratio handler. The Stretch Factor column is shown while
            // this radio is checked and hidden when it is unchecked.
            this.UseStretchFactor.CheckedChanged += (o, e) =>
            {
                this.stretchPColumn.Visible = (o as RadioButton).Checked;
                // The write runs on the checked side and on the unchecked side alike.
                this.currentlyEditingPatch.StretchMethod = StretchMethod.StretchFactor;
                if ((o as RadioButton).Checked)
                    OnEditCompleted("PatchBoundaryStretchMethod", null);

            };

        }

        /// <summary>
        /// Binds a radio's Checked to one value of an enum property. The radio shows as checked
        /// when the property equals trueValue, and checking it writes trueValue back. Formatting
        /// must be enabled for Parse and Format to run.
        /// </summary>
        private void AddRadioCheckedBinding<T>(RadioButton radio, object dataSource, string dataMember,
            T trueValue)
        {
            // With OnPropertyChanged the patch is written as soon as Checked changes, not when the
            // radio loses focus.
            var binding = new Binding("Checked", dataSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);

            // Only a checked radio replaces the value with trueValue. An unchecked one passes
            // false through unchanged.
            binding.Parse += (s, a) =>
            {
                if ((bool)a.Value)
                {
                    a.Value = trueValue;
                }
            };

            // Runs when the property is read into the radio. For example, StretchMethod
            // StretchFactor gives true for the stretch-factor radio and false for the growth-ratio
            // radio. The cast needs the property's value to be of type T.
            binding.Format += (s, a) => { a.Value = ((T)a.Value).Equals(trueValue); };

            radio.DataBindings.Add(binding);
        }

        /// <summary>
        /// Derives each box's accepted range from its trackbar, then sets the error message and
        /// range label and wires text-to-bar and bar-to-text updates. Radial C goes through
        /// TRACK_SCALER. Radial A does not.
        /// </summary>
        private void ConfigureRadialParameters()
        {
            // The valid range comes from the trackbar bounds, so changing the designer Minimum or
            // Maximum changes what the box accepts.
            var minRadialC = radialCTrackBar.Minimum / TRACK_SCALER;
            var maxRadialC = radialCTrackBar.Maximum / TRACK_SCALER;
            this.radialCTextBox.ErrorMessage = $"Radial C should be between {minRadialC}, {maxRadialC}";
            // Both bounds are inclusive, so with the designer bars -15.0 and 15.0 both pass. The
            // predicate also keeps the later trackbar assignment inside the bar's range, which
            // TrackBar.Value requires.
            this.radialCTextBox.Predicate = (value) => (value >= minRadialC && value <= maxRadialC);
            this.radialCTextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                {
                    OnEditCompleted("RadialC", a.Result);
                    // The cast truncates toward zero: a typed 1.27 puts the bar at 12. After
                    // SetPoissonParameters has run, this assignment also raises ValueChanged.
                    // RadialCTrackBar_Scroll then rewrites the box as 1.2 and reports that value
                    // as well.
                    this.radialCTrackBar.Value = (int)(Convert.ToDouble(a.Result) * TRACK_SCALER);
                }
            };

            // The designer bar runs -700..700, and those numbers are accepted as they are.
            var minRadialA = radialATrackBar.Minimum;
            var maxRadialA = radialATrackBar.Maximum;
            this.radialATextBox.ErrorMessage = $"Radial A should be between {minRadialA}, {maxRadialA}";
            this.radialATextBox.Predicate = (value) => (value >= minRadialA && value <= maxRadialA);
            this.radialATextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                {
                    OnEditCompleted("RadialA", a.Result);
                    // When this changes the bar's value and SetPoissonParameters has already
                    // hooked ValueChanged, RadialATrackBar_Scroll rewrites the box and reports
                    // RadialA a second time.
                    this.radialATrackBar.Value = Convert.ToInt32(a.Result);
                }
            };
            // Only Scroll is wired here; SetPoissonParameters adds the ValueChanged wiring.
            this.radialATrackBar.Scroll += RadialATrackBar_Scroll;
            this.radialCTrackBar.Scroll += RadialCTrackBar_Scroll;

            // Set range label
            this.radialARangeLabel.Text = $"({minRadialA} < A < {maxRadialA})";
            this.radialCRangeLabel.Text = $"({minRadialC} < C < {maxRadialC})";
        }

        /// <summary>
        /// Same scheme as the radial parameters, but A is scaled as well: the designer bar's
        /// -200..200 means -20.0..20.0.
        /// </summary>
        private void ConfigureCircumferentialParameters()
        {
            var minCircumferentialC = circumferentialCTrackBar.Minimum / TRACK_SCALER;
            var maxCircumferentialC = circumferentialCTrackBar.Maximum / TRACK_SCALER;
            this.circumferentialCTextBox.ErrorMessage = $"Circumferential C should be between {minCircumferentialC}, {maxCircumferentialC}";
            this.circumferentialCTextBox.Predicate = (value) => (value >= minCircumferentialC && value <= maxCircumferentialC);
            this.circumferentialCTextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                {
                    OnEditCompleted("CircumferentialC", a.Result);
                    // Truncates toward zero like Radial C. For example, -0.37 becomes -3, which
                    // the bar handler shows as -0.3.
                    this.circumferentialCTrackBar.Value = (int)(Convert.ToDouble(a.Result) * TRACK_SCALER);
                }
            };

            var minCircumferentialA = circumferentialATrackBar.Minimum / TRACK_SCALER;
            var maxCircumferentialA = circumferentialATrackBar.Maximum / TRACK_SCALER;
            this.circumferentialATextBox.ErrorMessage = $"Circumferential A should be between {minCircumferentialA}, {maxCircumferentialA}";
            this.circumferentialATextBox.Predicate = (value) => (value >= minCircumferentialA && value <= maxCircumferentialA);
            this.circumferentialATextBox.ValueCommitted += (s, a) =>
            {
                hasError = !a.IsValid;
                if (a.IsValid)
                {
                    OnEditCompleted("CircumferentialA", a.Result);
                    this.circumferentialATrackBar.Value = (int)(Convert.ToDouble(a.Result) * TRACK_SCALER);
                }
            };
            // Set range label
            this.circumferentialATrackBar.Scroll += CircumferentialATrackBar_Scroll;
            this.circumferentialCTrackBar.Scroll += CircumferentialCTrackBar_Scroll;
            this.circumferentialARangeLabel.Text = $"({minCircumferentialA} < A < {maxCircumferentialA})";
            this.circumferentialCRangeLabel.Text = $"({minCircumferentialC} < C < {maxCircumferentialC})";
        }

        /// <summary>
        /// Existing radio bindings are cleared first because adding a second binding for Checked on
        /// the same control throws. A null patch only unhooks the algorithm handler; the displayed
        /// values stay as they were.
        /// </summary>
        public void AttachPatch(MeshPatchBase patch)
        {
            UseStretchFactor.DataBindings.Clear();
            UseGrowthRatio.DataBindings.Clear();

            // Detached while the grid is rebound so reloading rows is not reported as an edge
            // selection. It is re-attached only for a SurfaceMeshPatch.
            this.boundaryConditionsDataGridView.SelectionChanged -= BoundaryConditionsDataGridView_SelectionChanged;

            // A null patch also leaves SelectionChanged detached, so row clicks stop reaching the
            // host until a SurfaceMeshPatch is attached or SelectPatchEdge runs.
            if (patch == null)
            {
                this.algorithmComboBox.SelectedIndexChanged -= algorithmComboBox_SelectedIndexChanged;
                return;
            }

            // Runs for any non-null patch, so even a plain MeshPatchBase shows its size and sets
            // whether the panel is enabled.
            this.SetMeshSize(patch.Rows, patch.Columns);

            this.Enabled = patch.IsEditable;
            // Index 0 is the Patch Resolution tab, so each attach starts on the first tab unless
            // the switch is cancelled.
            this.patchSettingTabControl.SelectedIndex = 0;
            // Corner points, grid, Poisson values, algorithm, MpNumber and stretch method are
            // loaded only for a SurfaceMeshPatch. For any other patch those controls keep the
            // previous patch's values.
            var extendedPatch = patch as SurfaceMeshPatch;
            if (extendedPatch != null)
            {
                SetPatchCornerPoints(extendedPatch);
                currentlyEditingPatch = extendedPatch;
                // The grid's DataSource is the BoundaryConditions array, not the patch, so this
                // comparison holds on each attach and the grid and Poisson values are reloaded
                // every time.
                if (patch != this.boundaryConditionsDataGridView.DataSource)
                {
                    // Rebinding raises DataBindingComplete, which clears the default first-row
                    // selection. SelectionChanged is still detached here, so nothing reaches the
                    // host.
                    this.boundaryConditionsDataGridView.DataSource = extendedPatch.BoundaryConditions;
                    // Loads the four boxes and bars with their ValueChanged hooks off, so the
                    // loaded numbers are not reported as edits.
                    SetPoissonParameters(extendedPatch.RadialA, extendedPatch.RadialC, extendedPatch.CircumferentialA, extendedPatch.CircumferentialC);
                }
                // The combo lists the names in enum declaration order, and the patch's algorithm
                // is found by its name.
                var meshingAlgorithmNames = Enum.GetNames(typeof(MeshingAlgorithmOptions));
                var meshingAlgorithmName = Enum.GetName(typeof(MeshingAlgorithmOptions), extendedPatch.Algorithm);
                // If the handler is still subscribed from an earlier attach, these assignments run
                // it. currentlyEditingPatch already points at the new patch, so the handler finds
                // no change and reports nothing.
                this.algorithmComboBox.DataSource = meshingAlgorithmNames;
                // IndexOf gives -1 for a name not in the list, which leaves the combo with no
                // selection.
                this.algorithmComboBox.SelectedIndex = Array.IndexOf(meshingAlgorithmNames, meshingAlgorithmName);
                // Removing before adding leaves exactly one subscription, however many times
                // AttachPatch runs.
                this.algorithmComboBox.SelectedIndexChanged -= this.algorithmComboBox_SelectedIndexChanged;
                this.algorithmComboBox.SelectedIndexChanged += this.algorithmComboBox_SelectedIndexChanged;
                // Added only after the DataSource change above, so the rebinding is not taken for
                // a user selection.
                this.boundaryConditionsDataGridView.SelectionChanged += BoundaryConditionsDataGridView_SelectionChanged;

                // Mpnumber
                mpNumberTextBox.Text = patch.MpNumber.ToString();
                // Setting Checked can raise the CheckedChanged handlers above, which write
                // StretchMethod and report an edit.
                UpdateStretchMethodView();
                // The bindings are added last, after the radios already show the patch's method.
                // The next attach clears them again.
                AddRadioCheckedBinding(UseStretchFactor, currentlyEditingPatch, nameof(SurfaceMeshPatch.StretchMethod),
                    StretchMethod.StretchFactor);
                AddRadioCheckedBinding(UseGrowthRatio, currentlyEditingPatch, nameof(SurfaceMeshPatch.StretchMethod),
                    StretchMethod.GrowthRatio);
            }
        }

        /// <summary>
        /// Selects one edge row from outside without echoing SelectedEdgesChanged back to the
        /// caller. A negative index clears the selection. Any other index must be below the row
        /// count.
        /// </summary>
        public void SelectPatchEdge(int selectedPatchEdgeIndex)
        {
            // Kept detached for the whole method, so neither this row selection nor the
            // ClearSelection caused by a tab change is echoed to the host.
            this.boundaryConditionsDataGridView.SelectionChanged -= BoundaryConditionsDataGridView_SelectionChanged;

            // With an empty grid, even a non-negative index takes the clearing branch.
            if (selectedPatchEdgeIndex >= 0 && this.boundaryConditionsDataGridView.Rows.Count > 0)
            {
                // Index 2 is the Stretch Condition tab. The switch is cancelled while hasError is
                // set.
                this.patchSettingTabControl.SelectedIndex = 2;
                this.boundaryConditionsDataGridView.Rows[selectedPatchEdgeIndex].Selected = true;
            }
            else
            {
                this.boundaryConditionsDataGridView.ClearSelection();
            }

            // Re-attached even when AttachPatch left it detached for a null or non-surface patch,
            // so row clicks reach the host again after this call.
            this.boundaryConditionsDataGridView.SelectionChanged += BoundaryConditionsDataGridView_SelectionChanged;
        }

        /// <summary>
        /// Fills one box per corner point in array order. Boxes beyond the array's length keep
        /// their old text.
        /// </summary>
        private void SetPatchCornerPoints(MeshPatchBase patch)
        {
            for (var i = 0; i < patch.CornerPoints.Length; i++)
            {
                SetMeshPoint(i, patch.CornerPoints[i]);
            }
        }

        /// <summary>
        /// Only indices 0 to 3 have a box, and any further point is ignored. Only X and Y are
        /// shown, e.g. 3.14159 becomes "3.14".
        /// </summary>
        private void SetMeshPoint(int i, Point3D point3D)
        {
            // The "#0.00" format always gives at least one integer digit and two decimals, using
            // the current culture's decimal separator. For example, 7 gives "7.00" and 0.5 gives
            // "0.50".
            var pointText = "(" + point3D.X.ToString("#0.00") + ", " + point3D.Y.ToString("#0.00") + ")";
            switch (i)
            {
                case 0:
                    this.tbPoint0.Text = pointText;
                    break;

                case 1:
                    this.tbPoint1.Text = pointText;
                    break;

                case 2:
                    this.tbPoint2.Text = pointText;
                    break;

                case 3:
                    this.tbPoint3.Text = pointText;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Also runs on ValueChanged once SetPoissonParameters has hooked it.
        /// </summary>
        private void RadialATrackBar_Scroll(object sender, EventArgs e)
        {
            // Radial A is not scaled, so the bar value is shown and reported as an int. The other
            // three bars report a double.
            this.radialATextBox.Text = ParserHelper.Format(radialATrackBar.Value);
            OnEditCompleted("RadialA", radialATrackBar.Value);
        }

        private void RadialCTrackBar_Scroll(object sender, EventArgs e)
        {
            // For example, bar value 37 is shown and reported as 3.7.
            this.radialCTextBox.Text = ParserHelper.Format(radialCTrackBar.Value / TRACK_SCALER);
            OnEditCompleted("RadialC", radialCTrackBar.Value / TRACK_SCALER);
        }

        private void CircumferentialATrackBar_Scroll(object sender, EventArgs e)
        {
            // For example, a bar value of -25 is shown and reported as -2.5.
            this.circumferentialATextBox.Text = ParserHelper.Format(circumferentialATrackBar.Value / TRACK_SCALER);
            OnEditCompleted("CircumferentialA", circumferentialATrackBar.Value / TRACK_SCALER);
        }

        private void CircumferentialCTrackBar_Scroll(object sender, EventArgs e)
        {
            this.circumferentialCTextBox.Text = ParserHelper.Format(circumferentialCTrackBar.Value / TRACK_SCALER);
            OnEditCompleted("CircumferentialC", circumferentialCTrackBar.Value / TRACK_SCALER);
        }


        /// <summary>
        /// Each box shows one less than the stored count, so a patch with Rows 5 shows 4 in the
        /// rows box.
        /// </summary>
        private void SetMeshSize(int rows, int columns)
        {
            this.columnsTextBox.Text = ParserHelper.FormatInt(columns - 1);
            this.rowsTextBox.Text = ParserHelper.FormatInt(rows - 1);
        }

        /// <summary>
        /// The ValueChanged handlers are detached while the bars are loaded so the loaded values
        /// are not reported as edits. Removing before adding keeps exactly one subscription across
        /// repeated attaches.
        /// </summary>
        private void SetPoissonParameters(double radialA, double radialC, double circumferentialA,
            double circumferentialC)
        {
            radialATrackBar.ValueChanged -= RadialATrackBar_Scroll;
            radialCTrackBar.ValueChanged -= RadialCTrackBar_Scroll;
            circumferentialATrackBar.ValueChanged -= CircumferentialATrackBar_Scroll;
            circumferentialCTrackBar.ValueChanged -= CircumferentialCTrackBar_Scroll;

            radialATextBox.Text = ParserHelper.Format(radialA);
            radialCTextBox.Text = ParserHelper.Format(radialC);
            circumferentialATextBox.Text = ParserHelper.Format(circumferentialA);
            circumferentialCTextBox.Text = ParserHelper.Format(circumferentialC);

            // Radial A is cast straight to an int, so 12.8 puts the bar at 12 while the box still
            // shows 12.8.
            radialATrackBar.Value = (int)radialA;
            // Scaling comes before truncation toward zero, so radialC 2.79 gives 27. A scaled
            // value outside a bar's Minimum..Maximum makes the assignment throw.
            radialCTrackBar.Value = (int)(radialC * TRACK_SCALER);
            circumferentialATrackBar.Value = (int)(circumferentialA * TRACK_SCALER);
            circumferentialCTrackBar.Value = (int)(circumferentialC * TRACK_SCALER);

            radialATrackBar.ValueChanged += RadialATrackBar_Scroll;
            radialCTrackBar.ValueChanged += RadialCTrackBar_Scroll;
            circumferentialATrackBar.ValueChanged += CircumferentialATrackBar_Scroll;
            circumferentialCTrackBar.ValueChanged += CircumferentialCTrackBar_Scroll;
        }

        private void OnEditCompleted(string name, object value)
        {
            // Copied to a local so an unsubscribe between the check and the call cannot null it.
            PatchEditCompletedEventHandler handler = PatchEditCompleted;
            if (handler != null)
                handler(name, value);
        }

        /// <summary>
        /// Forwards the sender as given. The selection handler passes the row index there.
        /// </summary>
        private void OnSelectedEdgesChanged(object sender, EventArgs e)
        {
            EventHandler handler = SelectedEdgesChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Any tab change is refused while the most recent validated commit failed.
        /// </summary>
        private void PatchSettingTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = hasError;
        }

        private void PatchSettingTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clear the edge selection when leaving the Stretch Condition tab (index 2)
            if (patchSettingTabControl.SelectedIndex != 2)
                boundaryConditionsDataGridView.ClearSelection();
        }

        /// <summary>
        /// Runs for an edit in any column. The new value reaches the bound array through the grid
        /// binding, so the host gets only the name and a null value.
        /// </summary>
        private void BoundaryConditionsDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reported only when the patch has exactly four edges.
            if (currentlyEditingPatch != null
                &&
                currentlyEditingPatch.BoundaryConditions != null
                &&
                currentlyEditingPatch.BoundaryConditions.Length == 4)
            {
                OnEditCompleted("BoundaryConditions", null);
            }
        }

        private static void BoundaryConditionsDataGridView_DataError(object sender,
            DataGridViewDataErrorEventArgs e)
        {
            // Handling this event suppresses the grid's default error dialog for values that fail
            // to convert.
            e.Cancel = true;
        }

        private void BoundaryConditionsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // -1 means no row is selected. MultiSelect is off, so at most one row is found. The
            // host receives the row index as the sender.
            int selectedIndex = -1;
            foreach (var item in boundaryConditionsDataGridView.SelectedRows)
            {
                DataGridViewRow row = item as DataGridViewRow;
                if (row != null)
                {
                    selectedIndex = row.Index;
                    break;
                }
            }
            // While subscribed, this also runs after ClearSelection calls, such as the one made on
            // a tab change, and then sends -1.
            OnSelectedEdgesChanged(selectedIndex, EventArgs.Empty);
        }

        private void BoundaryConditionsDataGridView_DataBindingComplete(object sender,
            DataGridViewBindingCompleteEventArgs e)
        {
            // Binding selects the first row by default; clearing it keeps that from looking like a
            // user selection.
            boundaryConditionsDataGridView.ClearSelection();
        }

        private void RotatePatchButton_Click(object sender, EventArgs e)
        {
            // Without an attached SurfaceMeshPatch a click does nothing. AttachPatch never resets
            // patchRotateIndex, so the sequence carries on from one patch to the next.
            if (currentlyEditingPatch != null)
            {
                // The stored index moves two steps per click. Starting from -1, the clicks send 1,
                // 3, 1, 3 and so on.
                patchRotateIndex = (patchRotateIndex + 1) % 4;
                var rotateIndex = (this.patchRotateIndex + 1) % 4;
                OnEditCompleted("RotatePatch", rotateIndex);
                patchRotateIndex = rotateIndex;

                // Runs after the event so the boxes show whatever corner points the patch has
                // after the handlers return.
                SetPatchCornerPoints(currentlyEditingPatch);
            }
        }

        /// <summary>
        /// Enum.Parse needs the exact member name, which the combo supplies because it lists the
        /// enum's own names.
        /// </summary>
        private void algorithmComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's data source is the enum names, so its text parses back to the enum.
            var selectedMeshingAlgorithm =
                (MeshingAlgorithmOptions)Enum.Parse(typeof(MeshingAlgorithmOptions), algorithmComboBox.Text);
            // The parameter panels are updated on every selection change, even when no edit is
            // reported.
            UpdateUIState(selectedMeshingAlgorithm);

            // Setting the index while loading raises this handler too. Comparing with the patch
            // keeps that from being reported as an edit.
            if (currentlyEditingPatch.Algorithm != selectedMeshingAlgorithm)
                OnEditCompleted("Algorithm", selectedMeshingAlgorithm);
        }

        private void UpdateUIState(MeshingAlgorithmOptions meshingAlgorithm)
        {
            // The radial and circumferential parameters are editable only for the Poisson
            // algorithm.
            radialParamsGroupBox.Enabled = meshingAlgorithm == MeshingAlgorithmOptions.Poisson;
            circumferentialParamsGroupBox.Enabled = meshingAlgorithm == MeshingAlgorithmOptions.Poisson;
        }

        private void mpNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.mpNumberTextBox.ValueCommitted += (s, a) =>
                {
                    hasError = !a.IsValid;
                    if (a.IsValid)
                    {
                        OnEditCompleted("MpIndex", Convert.ToInt32(a.Result));
                    }
                };
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        /// <summary>
        /// Flips the second half of each direction and keeps the first: Shrinking↔Growing and
        /// ShrinkingFromCenter↔GrowingFromCenter. Any other value is left as is.
        /// </summary>
        private void reverseStretchDirectionButton_Click(object sender, EventArgs e)
        {
            // The bound is re-read on each pass, and a null patch or null array gives 0, which
            // skips the loop.
            for (int i = 0; i < (currentlyEditingPatch?.BoundaryConditions?.Length ?? 0); i++)
            {
                switch (currentlyEditingPatch.BoundaryConditions[i].Direction)
                {
                    case StretchDirection.Shrinking:
                        currentlyEditingPatch.BoundaryConditions[i].Direction = StretchDirection.Growing;
                        break;

                    case StretchDirection.Growing:
                        currentlyEditingPatch.BoundaryConditions[i].Direction = StretchDirection.Shrinking;
                        break;

                    case StretchDirection.ShrinkingFromCenter:
                        currentlyEditingPatch.BoundaryConditions[i].Direction = StretchDirection.GrowingFromCenter;
                        break;

                    case StretchDirection.GrowingFromCenter:
                        currentlyEditingPatch.BoundaryConditions[i].Direction = StretchDirection.ShrinkingFromCenter;
                        break;

                }
            }
            // Same four-edge rule as CellValueChanged. The directions on the patch are changed
            // even when nothing is reported.
            if (currentlyEditingPatch != null
                 &&
                 currentlyEditingPatch.BoundaryConditions != null
                 &&
                 currentlyEditingPatch.BoundaryConditions.Length == 4)
            {
                OnEditCompleted("BoundaryConditions", null);
            }
            // The grid is bound to an array, which raises no change notifications, so it is
            // redrawn by hand.
            boundaryConditionsDataGridView.Refresh();
        }

        /// <summary>
        /// Any method other than StretchFactor selects the growth-ratio radio.
        /// </summary>
        public void UpdateStretchMethodView()
        {
            // Nothing changes before the first SurfaceMeshPatch is attached.
            if (currentlyEditingPatch == null)
                return;
            // Only the radio being checked is set. The other one clears itself because both sit in
            // boundaryGroupBox. If the radio is already checked, CheckedChanged is not raised and
            // nothing is reported.
            if (currentlyEditingPatch.StretchMethod == StretchMethod.StretchFactor)
            {
                UseStretchFactor.Checked = true;
                return;
            }

            UseGrowthRatio.Checked = true;
        }

        /// <summary>
        /// Disposes the component container before the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposed in Dispose when not null. The InitializeComponent shown here never assigns it.
        /// </summary>
        private IContainer components;
        private TabControl patchSettingTabControl;
        private TabPage boundaryConditionTabPage;
        private TabPage algorithmTabPage;
        private PictureBox pictureBox1;
        private GroupBox groupBox2;
        private Label labelpoint3;
        private Label labelpoint1;
        private Label labelpoint2;
        private Label labelpoint0;
        private TextBox tbPoint3;
        private TextBox tbPoint2;
        private TextBox tbPoint1;
        private TextBox tbPoint0;
        private GroupBox groupBox1;
        private GroupBox radialParamsGroupBox;
        private Label labelc;
        private Label labela;
        private GroupBox boundaryGroupBox;
        private TrackBar radialCTrackBar;
        private TrackBar radialATrackBar;
        private IntegerTextBox columnsTextBox;
        private IntegerTextBox rowsTextBox;
        private DoubleTextBox radialCTextBox;
        private DoubleTextBox radialATextBox;
        private Label radialCRangeLabel;
        private Label radialARangeLabel;
        private EdgeNumberColumn edgeNumberColumn1;
        private GroupBox circumferentialParamsGroupBox;
        private Label circumferentialARangeLabel;
        private Label circumferentialCRangeLabel;
        private DoubleTextBox circumferentialCTextBox;
        private DoubleTextBox circumferentialATextBox;
        private TrackBar circumferentialCTrackBar;
        private TrackBar circumferentialATrackBar;
        private Label label3;
        private Label label4;
        private Button rotatePatchButton;
        private Label label1;
        private ComboBox algorithmComboBox;
        private TabPage additionalProperties;
        private Label labelMpNumber;
        private IntegerTextBox mpNumberTextBox;
        private Button reverseStretchDirectionButton;
        /// <summary>
        /// Each row is one element of the patch's BoundaryConditions array.
        /// </summary>
        private WorkaroundDataGridView boundaryConditionsDataGridView;
        private RadioButton UseGrowthRatio;
        private RadioButton UseStretchFactor;
        private EdgeNumberColumn edgeNumberColumn;
        /// <summary>
        /// Bound to StretchP. Only one of the two value columns is visible at a time, as chosen by
        /// the stretch-method radios.
        /// </summary>
        private DoubleValueColumn stretchPColumn;
        private DoubleValueColumn StretchGrowthRatioColumn;
        /// <summary>
        /// Bound to Direction. The constructor replaces its cell template and sets its data source
        /// and value type.
        /// </summary>
        private DataGridViewComboBoxColumn stretchDirectionColumn;

        /// <summary>
        /// Builds the tabs in the order Patch Resolution, Meshing, Stretch Condition, Additional
        /// Properties, and the handlers rely on that order through indices 0 and 2. The trackbar
        /// Minimum and Maximum set here also define the ranges the text boxes accept.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TabPage patchResolutionTabPage;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatchController));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelpoint3 = new System.Windows.Forms.Label();
            this.labelpoint1 = new System.Windows.Forms.Label();
            this.labelpoint2 = new System.Windows.Forms.Label();
            this.labelpoint0 = new System.Windows.Forms.Label();
            this.tbPoint3 = new System.Windows.Forms.TextBox();
            this.tbPoint2 = new System.Windows.Forms.TextBox();
            this.tbPoint1 = new System.Windows.Forms.TextBox();
            this.tbPoint0 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rotatePatchButton = new System.Windows.Forms.Button();
            this.rowsTextBox = new HydroMeshSetup.Controls.IntegerTextBox();
            this.columnsTextBox = new HydroMeshSetup.Controls.IntegerTextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.patchSettingTabControl = new System.Windows.Forms.TabControl();
            this.algorithmTabPage = new System.Windows.Forms.TabPage();
            this.radialParamsGroupBox = new System.Windows.Forms.GroupBox();
            this.labelc = new System.Windows.Forms.Label();
            this.radialCTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.radialATextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.radialARangeLabel = new System.Windows.Forms.Label();
            this.radialCRangeLabel = new System.Windows.Forms.Label();
            this.radialATrackBar = new System.Windows.Forms.TrackBar();
            this.labela = new System.Windows.Forms.Label();
            this.radialCTrackBar = new System.Windows.Forms.TrackBar();
            this.algorithmComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.circumferentialParamsGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.circumferentialARangeLabel = new System.Windows.Forms.Label();
            this.circumferentialCTextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.circumferentialATextBox = new HydroMeshSetup.Controls.DoubleTextBox();
            this.circumferentialCRangeLabel = new System.Windows.Forms.Label();
            this.circumferentialCTrackBar = new System.Windows.Forms.TrackBar();
            this.circumferentialATrackBar = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.boundaryConditionTabPage = new System.Windows.Forms.TabPage();
            this.boundaryGroupBox = new System.Windows.Forms.GroupBox();
            this.UseGrowthRatio = new System.Windows.Forms.RadioButton();
            this.UseStretchFactor = new System.Windows.Forms.RadioButton();
            this.reverseStretchDirectionButton = new System.Windows.Forms.Button();
            this.boundaryConditionsDataGridView = new HydroMeshSetup.Controls.WorkaroundDataGridView();
            this.edgeNumberColumn = new HydroMeshSetup.Controls.EdgeNumberColumn();
            this.stretchPColumn = new HydroMeshSetup.Controls.DoubleValueColumn();
            this.StretchGrowthRatioColumn = new HydroMeshSetup.Controls.DoubleValueColumn();
            this.stretchDirectionColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.additionalProperties = new System.Windows.Forms.TabPage();
            this.labelMpNumber = new System.Windows.Forms.Label();
            this.mpNumberTextBox = new HydroMeshSetup.Controls.IntegerTextBox();
            this.edgeNumberColumn1 = new HydroMeshSetup.Controls.EdgeNumberColumn();
            patchResolutionTabPage = new System.Windows.Forms.TabPage();
            patchResolutionTabPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.patchSettingTabControl.SuspendLayout();
            this.algorithmTabPage.SuspendLayout();
            this.radialParamsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radialATrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radialCTrackBar)).BeginInit();
            this.circumferentialParamsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circumferentialCTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.circumferentialATrackBar)).BeginInit();
            this.boundaryConditionTabPage.SuspendLayout();
            this.boundaryGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boundaryConditionsDataGridView)).BeginInit();
            this.additionalProperties.SuspendLayout();
            this.SuspendLayout();

            patchResolutionTabPage.Controls.Add(this.groupBox2);
            patchResolutionTabPage.Controls.Add(this.groupBox1);
            patchResolutionTabPage.Location = new System.Drawing.Point(4, 24);
            patchResolutionTabPage.Name = "patchResolutionTabPage";
            patchResolutionTabPage.Padding = new System.Windows.Forms.Padding(3);
            patchResolutionTabPage.Size = new System.Drawing.Size(377, 331);
            patchResolutionTabPage.TabIndex = 0;
            patchResolutionTabPage.Text = "Patch Resolution";
            patchResolutionTabPage.UseVisualStyleBackColor = true;

            this.groupBox2.Controls.Add(this.labelpoint3);
            this.groupBox2.Controls.Add(this.labelpoint1);
            this.groupBox2.Controls.Add(this.labelpoint2);
            this.groupBox2.Controls.Add(this.labelpoint0);
            this.groupBox2.Controls.Add(this.tbPoint3);
            this.groupBox2.Controls.Add(this.tbPoint2);
            this.groupBox2.Controls.Add(this.tbPoint1);
            this.groupBox2.Controls.Add(this.tbPoint0);
            this.groupBox2.Location = new System.Drawing.Point(3, 148);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 100);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Corner Points";

            this.labelpoint3.AutoSize = true;
            this.labelpoint3.Location = new System.Drawing.Point(165, 65);
            this.labelpoint3.Name = "labelpoint3";
            this.labelpoint3.Size = new System.Drawing.Size(44, 15);
            this.labelpoint3.TabIndex = 17;
            this.labelpoint3.Text = "Point 3";

            this.labelpoint1.AutoSize = true;
            this.labelpoint1.Location = new System.Drawing.Point(165, 24);
            this.labelpoint1.Name = "labelpoint1";
            this.labelpoint1.Size = new System.Drawing.Size(44, 15);
            this.labelpoint1.TabIndex = 16;
            this.labelpoint1.Text = "Point 1";

            this.labelpoint2.AutoSize = true;
            this.labelpoint2.Location = new System.Drawing.Point(4, 65);
            this.labelpoint2.Name = "labelpoint2";
            this.labelpoint2.Size = new System.Drawing.Size(44, 15);
            this.labelpoint2.TabIndex = 15;
            this.labelpoint2.Text = "Point 2";

            this.labelpoint0.AutoSize = true;
            this.labelpoint0.Location = new System.Drawing.Point(4, 24);
            this.labelpoint0.Name = "labelpoint0";
            this.labelpoint0.Size = new System.Drawing.Size(44, 15);
            this.labelpoint0.TabIndex = 14;
            this.labelpoint0.Text = "Point 0";

            this.tbPoint3.Enabled = false;
            this.tbPoint3.Location = new System.Drawing.Point(218, 61);
            this.tbPoint3.Name = "tbPoint3";
            this.tbPoint3.ReadOnly = true;
            this.tbPoint3.Size = new System.Drawing.Size(100, 23);
            this.tbPoint3.TabIndex = 13;

            this.tbPoint2.Enabled = false;
            this.tbPoint2.Location = new System.Drawing.Point(57, 61);
            this.tbPoint2.Name = "tbPoint2";
            this.tbPoint2.ReadOnly = true;
            this.tbPoint2.Size = new System.Drawing.Size(100, 23);
            this.tbPoint2.TabIndex = 12;

            this.tbPoint1.Enabled = false;
            this.tbPoint1.Location = new System.Drawing.Point(218, 19);
            this.tbPoint1.Name = "tbPoint1";
            this.tbPoint1.ReadOnly = true;
            this.tbPoint1.Size = new System.Drawing.Size(100, 23);
            this.tbPoint1.TabIndex = 11;

            this.tbPoint0.Enabled = false;
            this.tbPoint0.Location = new System.Drawing.Point(57, 19);
            this.tbPoint0.Name = "tbPoint0";
            this.tbPoint0.ReadOnly = true;
            this.tbPoint0.Size = new System.Drawing.Size(100, 23);
            this.tbPoint0.TabIndex = 10;

            this.groupBox1.Controls.Add(this.rotatePatchButton);
            this.groupBox1.Controls.Add(this.rowsTextBox);
            this.groupBox1.Controls.Add(this.columnsTextBox);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.groupBox1.Location = new System.Drawing.Point(3, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 147);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mesh Resolution";

            this.rotatePatchButton.Location = new System.Drawing.Point(216, 86);
            this.rotatePatchButton.Name = "rotatePatchButton";
            this.rotatePatchButton.Size = new System.Drawing.Size(88, 30);
            this.rotatePatchButton.TabIndex = 14;
            this.rotatePatchButton.Text = "Rotate Patch";
            this.rotatePatchButton.UseVisualStyleBackColor = true;
            this.rotatePatchButton.Click += new System.EventHandler(this.RotatePatchButton_Click);

            this.rowsTextBox.EditingControlDataGridView = null;
            this.rowsTextBox.EditingControlFormattedValue = "";
            this.rowsTextBox.EditingControlRowIndex = 0;
            this.rowsTextBox.EditingControlValueChanged = false;
            this.rowsTextBox.ErrorMessage = null;
            this.rowsTextBox.Location = new System.Drawing.Point(104, 51);
            this.rowsTextBox.Name = "rowsTextBox";
            this.rowsTextBox.Predicate = null;
            this.rowsTextBox.Size = new System.Drawing.Size(38, 21);
            this.rowsTextBox.TabIndex = 12;

            this.columnsTextBox.EditingControlDataGridView = null;
            this.columnsTextBox.EditingControlFormattedValue = "";
            this.columnsTextBox.EditingControlRowIndex = 0;
            this.columnsTextBox.EditingControlValueChanged = false;
            this.columnsTextBox.ErrorMessage = null;
            this.columnsTextBox.Location = new System.Drawing.Point(37, 108);
            this.columnsTextBox.Name = "columnsTextBox";
            this.columnsTextBox.Predicate = null;
            this.columnsTextBox.Size = new System.Drawing.Size(38, 21);
            this.columnsTextBox.TabIndex = 13;

            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(10, 20);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(90, 80);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;

            this.patchSettingTabControl.Controls.Add(patchResolutionTabPage);
            this.patchSettingTabControl.Controls.Add(this.algorithmTabPage);
            this.patchSettingTabControl.Controls.Add(this.boundaryConditionTabPage);
            this.patchSettingTabControl.Controls.Add(this.additionalProperties);
            this.patchSettingTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.patchSettingTabControl.Location = new System.Drawing.Point(0, 0);
            this.patchSettingTabControl.Name = "patchSettingTabControl";
            this.patchSettingTabControl.SelectedIndex = 0;
            this.patchSettingTabControl.Size = new System.Drawing.Size(385, 359);
            this.patchSettingTabControl.TabIndex = 0;

            this.algorithmTabPage.BackColor = System.Drawing.Color.White;
            this.algorithmTabPage.Controls.Add(this.radialParamsGroupBox);
            this.algorithmTabPage.Controls.Add(this.algorithmComboBox);
            this.algorithmTabPage.Controls.Add(this.label1);
            this.algorithmTabPage.Controls.Add(this.circumferentialParamsGroupBox);
            this.algorithmTabPage.Location = new System.Drawing.Point(4, 24);
            this.algorithmTabPage.Name = "algorithmTabPage";
            this.algorithmTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.algorithmTabPage.Size = new System.Drawing.Size(377, 331);
            this.algorithmTabPage.TabIndex = 2;
            this.algorithmTabPage.Text = "Meshing";
            this.algorithmTabPage.ToolTipText = "Adjust meshing algorithm parameters";
            this.algorithmTabPage.UseVisualStyleBackColor = true;

            this.radialParamsGroupBox.BackColor = System.Drawing.Color.White;
            this.radialParamsGroupBox.Controls.Add(this.labelc);
            this.radialParamsGroupBox.Controls.Add(this.radialCTextBox);
            this.radialParamsGroupBox.Controls.Add(this.radialATextBox);
            this.radialParamsGroupBox.Controls.Add(this.radialARangeLabel);
            this.radialParamsGroupBox.Controls.Add(this.radialCRangeLabel);
            this.radialParamsGroupBox.Controls.Add(this.radialATrackBar);
            this.radialParamsGroupBox.Controls.Add(this.labela);
            this.radialParamsGroupBox.Controls.Add(this.radialCTrackBar);
            this.radialParamsGroupBox.Location = new System.Drawing.Point(6, 37);
            this.radialParamsGroupBox.Name = "radialParamsGroupBox";
            this.radialParamsGroupBox.Size = new System.Drawing.Size(325, 148);
            this.radialParamsGroupBox.TabIndex = 5;
            this.radialParamsGroupBox.TabStop = false;
            this.radialParamsGroupBox.Text = "Radial Control Parameters";

            this.labelc.AutoSize = true;
            this.labelc.Location = new System.Drawing.Point(5, 77);
            this.labelc.Name = "labelc";
            this.labelc.Size = new System.Drawing.Size(26, 15);
            this.labelc.TabIndex = 6;
            this.labelc.Text = "C =";

            this.radialCTextBox.EditingControlDataGridView = null;
            this.radialCTextBox.EditingControlFormattedValue = "";
            this.radialCTextBox.EditingControlRowIndex = 0;
            this.radialCTextBox.EditingControlValueChanged = false;
            this.radialCTextBox.ErrorMessage = null;
            this.radialCTextBox.Location = new System.Drawing.Point(36, 73);
            this.radialCTextBox.Name = "radialCTextBox";
            this.radialCTextBox.Predicate = null;
            this.radialCTextBox.Size = new System.Drawing.Size(100, 23);
            this.radialCTextBox.TabIndex = 12;

            this.radialATextBox.EditingControlDataGridView = null;
            this.radialATextBox.EditingControlFormattedValue = "";
            this.radialATextBox.EditingControlRowIndex = 0;
            this.radialATextBox.EditingControlValueChanged = false;
            this.radialATextBox.ErrorMessage = null;
            this.radialATextBox.Location = new System.Drawing.Point(36, 17);
            this.radialATextBox.Name = "radialATextBox";
            this.radialATextBox.Predicate = null;
            this.radialATextBox.Size = new System.Drawing.Size(100, 23);
            this.radialATextBox.TabIndex = 12;

            this.radialARangeLabel.AutoSize = true;
            this.radialARangeLabel.Location = new System.Drawing.Point(196, 22);
            this.radialARangeLabel.Name = "radialARangeLabel";
            this.radialARangeLabel.Size = new System.Drawing.Size(47, 15);
            this.radialARangeLabel.TabIndex = 0;
            this.radialARangeLabel.Text = "RadialA";

            this.radialCRangeLabel.AutoSize = true;
            this.radialCRangeLabel.Location = new System.Drawing.Point(196, 80);
            this.radialCRangeLabel.Name = "radialCRangeLabel";
            this.radialCRangeLabel.Size = new System.Drawing.Size(47, 15);
            this.radialCRangeLabel.TabIndex = 13;
            this.radialCRangeLabel.Text = "RadialC";

            this.radialATrackBar.BackColor = System.Drawing.SystemColors.Window;
            this.radialATrackBar.LargeChange = 40;
            this.radialATrackBar.Location = new System.Drawing.Point(11, 38);
            this.radialATrackBar.Maximum = 700;
            this.radialATrackBar.Minimum = -700;
            this.radialATrackBar.Name = "radialATrackBar";
            this.radialATrackBar.Size = new System.Drawing.Size(308, 45);
            this.radialATrackBar.SmallChange = 20;
            this.radialATrackBar.TabIndex = 10;
            this.radialATrackBar.TickFrequency = 15;

            this.labela.AutoSize = true;
            this.labela.Location = new System.Drawing.Point(8, 20);
            this.labela.Name = "labela";
            this.labela.Size = new System.Drawing.Size(26, 15);
            this.labela.TabIndex = 5;
            this.labela.Text = "A =";

            this.radialCTrackBar.BackColor = System.Drawing.SystemColors.Window;
            this.radialCTrackBar.LargeChange = 4;
            this.radialCTrackBar.Location = new System.Drawing.Point(11, 96);
            this.radialCTrackBar.Maximum = 150;
            this.radialCTrackBar.Minimum = -150;
            this.radialCTrackBar.Name = "radialCTrackBar";
            this.radialCTrackBar.Size = new System.Drawing.Size(308, 45);
            this.radialCTrackBar.SmallChange = 2;
            this.radialCTrackBar.TabIndex = 11;
            this.radialCTrackBar.TickFrequency = 3;

            this.algorithmComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.algorithmComboBox.FormattingEnabled = true;
            this.algorithmComboBox.Location = new System.Drawing.Point(133, 12);
            this.algorithmComboBox.Name = "algorithmComboBox";
            this.algorithmComboBox.Size = new System.Drawing.Size(171, 23);
            this.algorithmComboBox.TabIndex = 16;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 15);
            this.label1.TabIndex = 15;
            this.label1.Text = "Meshing algorithm";

            this.circumferentialParamsGroupBox.BackColor = System.Drawing.Color.White;
            this.circumferentialParamsGroupBox.Controls.Add(this.label3);
            this.circumferentialParamsGroupBox.Controls.Add(this.circumferentialARangeLabel);
            this.circumferentialParamsGroupBox.Controls.Add(this.circumferentialCTextBox);
            this.circumferentialParamsGroupBox.Controls.Add(this.circumferentialATextBox);
            this.circumferentialParamsGroupBox.Controls.Add(this.circumferentialCRangeLabel);
            this.circumferentialParamsGroupBox.Controls.Add(this.circumferentialCTrackBar);
            this.circumferentialParamsGroupBox.Controls.Add(this.circumferentialATrackBar);
            this.circumferentialParamsGroupBox.Controls.Add(this.label4);
            this.circumferentialParamsGroupBox.Location = new System.Drawing.Point(6, 185);
            this.circumferentialParamsGroupBox.Name = "circumferentialParamsGroupBox";
            this.circumferentialParamsGroupBox.Size = new System.Drawing.Size(325, 142);
            this.circumferentialParamsGroupBox.TabIndex = 14;
            this.circumferentialParamsGroupBox.TabStop = false;
            this.circumferentialParamsGroupBox.Text = "Circumferential Control Parameters";

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "C =";

            this.circumferentialARangeLabel.AutoSize = true;
            this.circumferentialARangeLabel.Location = new System.Drawing.Point(196, 17);
            this.circumferentialARangeLabel.Name = "circumferentialARangeLabel";
            this.circumferentialARangeLabel.Size = new System.Drawing.Size(97, 15);
            this.circumferentialARangeLabel.TabIndex = 13;
            this.circumferentialARangeLabel.Text = "CircumferentialA";

            this.circumferentialCTextBox.EditingControlDataGridView = null;
            this.circumferentialCTextBox.EditingControlFormattedValue = "";
            this.circumferentialCTextBox.EditingControlRowIndex = 0;
            this.circumferentialCTextBox.EditingControlValueChanged = false;
            this.circumferentialCTextBox.ErrorMessage = null;
            this.circumferentialCTextBox.Location = new System.Drawing.Point(38, 75);
            this.circumferentialCTextBox.Name = "circumferentialCTextBox";
            this.circumferentialCTextBox.Predicate = null;
            this.circumferentialCTextBox.Size = new System.Drawing.Size(100, 23);
            this.circumferentialCTextBox.TabIndex = 12;

            this.circumferentialATextBox.EditingControlDataGridView = null;
            this.circumferentialATextBox.EditingControlFormattedValue = "";
            this.circumferentialATextBox.EditingControlRowIndex = 0;
            this.circumferentialATextBox.EditingControlValueChanged = false;
            this.circumferentialATextBox.ErrorMessage = null;
            this.circumferentialATextBox.Location = new System.Drawing.Point(38, 17);
            this.circumferentialATextBox.Name = "circumferentialATextBox";
            this.circumferentialATextBox.Predicate = null;
            this.circumferentialATextBox.Size = new System.Drawing.Size(100, 23);
            this.circumferentialATextBox.TabIndex = 12;

            this.circumferentialCRangeLabel.AutoSize = true;
            this.circumferentialCRangeLabel.Location = new System.Drawing.Point(196, 73);
            this.circumferentialCRangeLabel.Name = "circumferentialCRangeLabel";
            this.circumferentialCRangeLabel.Size = new System.Drawing.Size(97, 15);
            this.circumferentialCRangeLabel.TabIndex = 13;
            this.circumferentialCRangeLabel.Text = "CircumferentialC";

            this.circumferentialCTrackBar.BackColor = System.Drawing.SystemColors.Window;
            this.circumferentialCTrackBar.LargeChange = 4;
            this.circumferentialCTrackBar.Location = new System.Drawing.Point(11, 97);
            this.circumferentialCTrackBar.Maximum = 150;
            this.circumferentialCTrackBar.Minimum = -150;
            this.circumferentialCTrackBar.Name = "circumferentialCTrackBar";
            this.circumferentialCTrackBar.Size = new System.Drawing.Size(308, 45);
            this.circumferentialCTrackBar.SmallChange = 2;
            this.circumferentialCTrackBar.TabIndex = 11;
            this.circumferentialCTrackBar.TickFrequency = 3;

            this.circumferentialATrackBar.BackColor = System.Drawing.SystemColors.Window;
            this.circumferentialATrackBar.LargeChange = 4;
            this.circumferentialATrackBar.Location = new System.Drawing.Point(11, 39);
            this.circumferentialATrackBar.Maximum = 200;
            this.circumferentialATrackBar.Minimum = -200;
            this.circumferentialATrackBar.Name = "circumferentialATrackBar";
            this.circumferentialATrackBar.Size = new System.Drawing.Size(308, 45);
            this.circumferentialATrackBar.SmallChange = 2;
            this.circumferentialATrackBar.TabIndex = 10;
            this.circumferentialATrackBar.TickFrequency = 4;

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 15);
            this.label4.TabIndex = 5;
            this.label4.Text = "A =";

            this.boundaryConditionTabPage.Controls.Add(this.boundaryGroupBox);
            this.boundaryConditionTabPage.Location = new System.Drawing.Point(4, 24);
            this.boundaryConditionTabPage.Name = "boundaryConditionTabPage";
            this.boundaryConditionTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.boundaryConditionTabPage.Size = new System.Drawing.Size(377, 331);
            this.boundaryConditionTabPage.TabIndex = 1;
            this.boundaryConditionTabPage.Text = "Stretch Condition";
            this.boundaryConditionTabPage.UseVisualStyleBackColor = true;

            this.boundaryGroupBox.Controls.Add(this.UseGrowthRatio);
            this.boundaryGroupBox.Controls.Add(this.UseStretchFactor);
            this.boundaryGroupBox.Controls.Add(this.reverseStretchDirectionButton);
            this.boundaryGroupBox.Controls.Add(this.boundaryConditionsDataGridView);
            this.boundaryGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boundaryGroupBox.Location = new System.Drawing.Point(3, 3);
            this.boundaryGroupBox.Name = "boundaryGroupBox";
            this.boundaryGroupBox.Size = new System.Drawing.Size(371, 325);
            this.boundaryGroupBox.TabIndex = 2;
            this.boundaryGroupBox.TabStop = false;
            this.boundaryGroupBox.Text = "Stretching condition on each edge";

            this.UseGrowthRatio.AutoSize = true;
            this.UseGrowthRatio.Location = new System.Drawing.Point(49, 246);
            this.UseGrowthRatio.Name = "UseGrowthRatio";
            this.UseGrowthRatio.Size = new System.Drawing.Size(112, 19);
            this.UseGrowthRatio.TabIndex = 3;
            this.UseGrowthRatio.TabStop = true;
            this.UseGrowthRatio.Text = "Use growth ratio";
            this.UseGrowthRatio.UseVisualStyleBackColor = true;

            this.UseStretchFactor.AutoSize = true;
            this.UseStretchFactor.Location = new System.Drawing.Point(49, 224);
            this.UseStretchFactor.Name = "UseStretchFactor";
            this.UseStretchFactor.Size = new System.Drawing.Size(117, 19);
            this.UseStretchFactor.TabIndex = 2;
            this.UseStretchFactor.TabStop = true;
            this.UseStretchFactor.Text = "Use stretch factor";
            this.UseStretchFactor.UseVisualStyleBackColor = true;

            this.reverseStretchDirectionButton.Location = new System.Drawing.Point(195, 218);
            this.reverseStretchDirectionButton.Name = "reverseStretchDirectionButton";
            this.reverseStretchDirectionButton.Size = new System.Drawing.Size(147, 33);
            this.reverseStretchDirectionButton.TabIndex = 1;
            this.reverseStretchDirectionButton.Text = "Reverse Stretch Direction";
            this.reverseStretchDirectionButton.UseVisualStyleBackColor = true;
            this.reverseStretchDirectionButton.Click += new System.EventHandler(this.reverseStretchDirectionButton_Click);

            this.boundaryConditionsDataGridView.AllowUserToAddRows = false;
            this.boundaryConditionsDataGridView.AllowUserToDeleteRows = false;
            this.boundaryConditionsDataGridView.AllowUserToResizeColumns = false;
            this.boundaryConditionsDataGridView.AllowUserToResizeRows = false;
            this.boundaryConditionsDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.boundaryConditionsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.boundaryConditionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.boundaryConditionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.edgeNumberColumn,
            this.stretchPColumn,
            this.StretchGrowthRatioColumn,
            this.stretchDirectionColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.boundaryConditionsDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.boundaryConditionsDataGridView.Location = new System.Drawing.Point(2, 19);
            this.boundaryConditionsDataGridView.Margin = new System.Windows.Forms.Padding(5);
            this.boundaryConditionsDataGridView.MultiSelect = false;
            this.boundaryConditionsDataGridView.Name = "boundaryConditionsDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.boundaryConditionsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.boundaryConditionsDataGridView.RowHeadersWidth = 51;
            this.boundaryConditionsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.boundaryConditionsDataGridView.RowTemplate.Height = 24;
            this.boundaryConditionsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.boundaryConditionsDataGridView.ShowCellErrors = false;
            this.boundaryConditionsDataGridView.Size = new System.Drawing.Size(361, 191);
            this.boundaryConditionsDataGridView.TabIndex = 0;

            this.edgeNumberColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.edgeNumberColumn.FillWeight = 150F;
            this.edgeNumberColumn.Frozen = true;
            this.edgeNumberColumn.HeaderText = "Edge";
            this.edgeNumberColumn.MinimumWidth = 30;
            this.edgeNumberColumn.Name = "edgeNumberColumn";
            this.edgeNumberColumn.ReadOnly = true;
            this.edgeNumberColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.edgeNumberColumn.Width = 60;

            this.stretchPColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.stretchPColumn.DataPropertyName = "StretchP";
            this.stretchPColumn.ErrorMessage = null;
            this.stretchPColumn.HeaderText = "Stretch Factor";
            this.stretchPColumn.MinimumWidth = 50;
            this.stretchPColumn.Name = "stretchPColumn";
            this.stretchPColumn.Predicate = null;
            this.stretchPColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.stretchPColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.stretchPColumn.Width = 97;

            this.StretchGrowthRatioColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.StretchGrowthRatioColumn.DataPropertyName = "StretchGrowthRatio";
            this.StretchGrowthRatioColumn.ErrorMessage = null;
            this.StretchGrowthRatioColumn.HeaderText = "Stretch Growth Ratio";
            this.StretchGrowthRatioColumn.MinimumWidth = 50;
            this.StretchGrowthRatioColumn.Name = "StretchGrowthRatioColumn";
            this.StretchGrowthRatioColumn.Predicate = null;
            this.StretchGrowthRatioColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.StretchGrowthRatioColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.StretchGrowthRatioColumn.ToolTipText = "The growth ratio between two neighbour cells";
            this.StretchGrowthRatioColumn.Visible = false;
            this.StretchGrowthRatioColumn.Width = 97;

            this.stretchDirectionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.stretchDirectionColumn.DataPropertyName = "Direction";
            this.stretchDirectionColumn.HeaderText = "Stretch Direction";
            this.stretchDirectionColumn.MinimumWidth = 50;
            this.stretchDirectionColumn.Name = "stretchDirectionColumn";
            this.stretchDirectionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.stretchDirectionColumn.Width = 83;

            this.additionalProperties.Controls.Add(this.labelMpNumber);
            this.additionalProperties.Controls.Add(this.mpNumberTextBox);
            this.additionalProperties.Location = new System.Drawing.Point(4, 24);
            this.additionalProperties.Name = "additionalProperties";
            this.additionalProperties.Padding = new System.Windows.Forms.Padding(3);
            this.additionalProperties.Size = new System.Drawing.Size(377, 331);
            this.additionalProperties.TabIndex = 3;
            this.additionalProperties.Text = "Additional Properties";
            this.additionalProperties.UseVisualStyleBackColor = true;

            this.labelMpNumber.AutoSize = true;
            this.labelMpNumber.Location = new System.Drawing.Point(14, 27);
            this.labelMpNumber.Name = "labelMpNumber";
            this.labelMpNumber.Size = new System.Drawing.Size(156, 15);
            this.labelMpNumber.TabIndex = 1;
            this.labelMpNumber.Text = "Free surface damping index:";

            this.mpNumberTextBox.BackColor = System.Drawing.Color.Red;
            this.mpNumberTextBox.EditingControlDataGridView = null;
            this.mpNumberTextBox.EditingControlFormattedValue = "";
            this.mpNumberTextBox.EditingControlRowIndex = 0;
            this.mpNumberTextBox.EditingControlValueChanged = true;
            this.mpNumberTextBox.ErrorMessage = null;
            this.mpNumberTextBox.Location = new System.Drawing.Point(210, 24);
            this.mpNumberTextBox.Name = "mpNumberTextBox";
            this.mpNumberTextBox.Predicate = null;
            this.mpNumberTextBox.Size = new System.Drawing.Size(60, 23);
            this.mpNumberTextBox.TabIndex = 0;
            this.mpNumberTextBox.TextChanged += new System.EventHandler(this.mpNumberTextBox_TextChanged);

            this.edgeNumberColumn1.Frozen = true;
            this.edgeNumberColumn1.HeaderText = "Edge";
            this.edgeNumberColumn1.MinimumWidth = 6;
            this.edgeNumberColumn1.Name = "edgeNumberColumn1";
            this.edgeNumberColumn1.ReadOnly = true;
            this.edgeNumberColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.edgeNumberColumn1.Width = 125;

            this.Controls.Add(this.patchSettingTabControl);
            this.Name = "PatchController";
            this.Size = new System.Drawing.Size(385, 359);
            patchResolutionTabPage.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.patchSettingTabControl.ResumeLayout(false);
            this.algorithmTabPage.ResumeLayout(false);
            this.algorithmTabPage.PerformLayout();
            this.radialParamsGroupBox.ResumeLayout(false);
            this.radialParamsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radialATrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radialCTrackBar)).EndInit();
            this.circumferentialParamsGroupBox.ResumeLayout(false);
            this.circumferentialParamsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circumferentialCTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.circumferentialATrackBar)).EndInit();
            this.boundaryConditionTabPage.ResumeLayout(false);
            this.boundaryGroupBox.ResumeLayout(false);
            this.boundaryGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boundaryConditionsDataGridView)).EndInit();
            this.additionalProperties.ResumeLayout(false);
            this.additionalProperties.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A combo box cell that commits as soon as the selection changes, so CellValueChanged
        /// fires immediately.
        /// </summary>
        private class SelfCommitableComboBoxCell : DataGridViewComboBoxCell
        {
            /// <summary>
            /// The editing combo box this cell last hooked, kept so that DetachEditingControl can
            /// unhook it.
            /// </summary>
            private ComboBox comboBox;

            /// <summary>
            /// Runs each time editing starts on this cell. The grid hands over its shared editing
            /// control, and this cell subscribes to that control's selection changes.
            /// </summary>
            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
                DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                // For a combo box column the grid's editing control is a ComboBox subclass, so the
                // cast succeeds.
                comboBox = DataGridView.EditingControl as ComboBox;
                if (comboBox != null)
                    comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            }

            // An edit that ends without a change unhooks here, or the shared combo box would write
            // the next cell's selection into this cell.
            public override void DetachEditingControl()
            {
                if (comboBox != null)
                    comboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
                base.DetachEditingControl();
            }

            private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Changes are skipped when the cell is no longer in a grid or the grid is not in
                // edit mode.
                if (DataGridView != null && DataGridView.IsCurrentCellInEditMode && comboBox != null)
                {
                    // With the enum values as the column's data source, SelectedValue is the
                    // chosen StretchDirection, which matches the column's ValueType.
                    Value = comboBox.SelectedValue;
                    // The grid reuses its editing combo box. Unhooking before the commit stops
                    // this cell from receiving selections made while another cell is being edited.
                    comboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
                    // The commit pushes the value into the bound element and raises
                    // CellValueChanged, which reports "BoundaryConditions" to the host.
                    DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }
    }
}
