/*
 * A canvas control that draws a SurfaceMeshModel: the boundary outline, mirrored and realized
 * patch grids, splitting curves, waterlines, the selection and any curve being drawn. It turns
 * mouse input into model edits according to the current ToolSelectionMode. The view maps model X
 * and Y to pixels through a center point and a scale, with Y flipped to grow upward, and ZoomToFit
 * recomputes both from the model. Mouse down picks an item or starts an action, mouse move tracks
 * the pointer and moves a curve node live, and mouse up hands a finished drag to the model. The
 * public methods are the edits the main form calls. Each change is announced through the events so
 * listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using Point3D = Galdalor.Sesam.HydroMesh.Geometries.Point3D;
using Polyline = Galdalor.Sesam.HydroMesh.Geometries.Polyline;
using PolylineType = Galdalor.Sesam.HydroMesh.Geometries.PolylineType;

namespace HydroMeshSetup
{
    /// <summary>
    /// Draws the attached free-surface model with Y up and turns the mouse tools into model edits.
    /// </summary>
    public class SurfaceEditor : UserControl
    {
        /// <summary>
        /// Pick radius in pixels. Tolerance converts it into model units, so picking covers the
        /// same screen distance at any zoom.
        /// </summary>
        private const int PickPixels = 6;

        private SurfaceMeshModel model;
        /// <summary>
        /// The selected items. ActiveItem is the one the tools and drawing work on.
        /// </summary>
        private readonly Selection selection = new Selection();
        /// <summary>
        /// Clicked points of a curve being drawn: any number for a line curve, up to three for an
        /// elliptical curve.
        /// </summary>
        private readonly List<Point3D> drawnPoints = new List<Point3D>();
        /// <summary>
        /// Patches flagged by the last CheckPatches. The list is replaced by an empty one on
        /// attach, reset and domain changes, so stale flags are not drawn.
        /// </summary>
        private IList<SurfaceMeshPatch> badPatches = new List<SurfaceMeshPatch>();
        private int selectedPatchEdgeIndex = -1;

        // View: model point (centerX, centerY) sits in the middle of the control, scale is pixels per unit.
        private double scale = 1, centerX, centerY;
        /// <summary>
        /// Last pointer position in model units. It is null until the first mouse move with a model
        /// attached.
        /// </summary>
        private Point3D mousePosition;

        // A node of the selected curve or a corner of the active patch being dragged.
        private int dragIndex = -1;
        /// <summary>
        /// A copy of the dragged point taken at mouse down. A curve drag moves the live point, so
        /// the original position must be kept separately.
        /// </summary>
        private Point3D dragOriginal;
        /// <summary>
        /// False until the mouse moves with the button held. A click without movement commits
        /// nothing on mouse up.
        /// </summary>
        private bool dragged;

        public SurfaceEditor()
        {
            // Double buffering and user painting keep the frequent Invalidate redraws from
            // flickering. Selectable lets the control take focus for key input.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ChangeCornerPoints;
        public event EventHandler PatchCountChanged;
        public event EventHandler ChangeCommitted;
        public event EventHandler CurrentMousePositionChanged;
        public event EventHandler SelectedPatchEdgeChanged;
        public event EventHandler DragSplitLineNode;
        public event EventHandler<EllipticalCurveDrawingStatusChangedEventArgs> EllipticalCurveDrawingStatusChanged;

        public ToolSelectionMode SelectionMode { get; private set; }

        public bool HasSelection => selection.HasSelection;

        /// <summary>
        /// -1 for none, else edge i of the active patch, from corner i to corner (i + 1) % 4.
        /// </summary>
        public int SelectedPatchEdgeIndex
        {
            get => selectedPatchEdgeIndex;
            set
            {
                // Not range-checked here. Only values 0 to 3 are drawn as an edge highlight.
                selectedPatchEdgeIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Returns the active item as T, or null when nothing is active or the item is of another
        /// type.
        /// </summary>
        public T GetSelectedObject<T>() where T : class => selection.ActiveItem as T;

        public List<T> GetSelectedObjects<T>() where T : class => selection.Items.OfType<T>().ToList();

        /// <summary>
        /// Attaching drops all per-model view state and fits the view to the new model.
        /// ClearSelection also raises SelectionChanged.
        /// </summary>
        public void Attach(SurfaceMeshModel surfaceMeshModel)
        {
            model = surfaceMeshModel;
            drawnPoints.Clear();
            badPatches = new List<SurfaceMeshPatch>();
            selectedPatchEdgeIndex = -1;
            ZoomToFit();
            ClearSelection();
        }

        /// <summary>
        /// Switching tools discards any half-drawn curve and any pending drag, but keeps the
        /// selection.
        /// </summary>
        public void SetTool(ToolSelectionMode mode)
        {
            SelectionMode = mode;
            drawnPoints.Clear();
            dragIndex = -1;
            Cursor = mode == ToolSelectionMode.SelectPatch || mode == ToolSelectionMode.SelectCurve ? Cursors.Default : Cursors.Cross;
            Invalidate();
        }

        #region Model edits called by the main form

        public SurfaceBoundaryType GetBoundaryType() => model?.SurfaceBoundaryType ?? SurfaceBoundaryType.None;

        /// <summary>
        /// Returns false without touching the model when nothing would change, so callers can tell
        /// whether an edit happened.
        /// </summary>
        public bool ChangeBoundaryType(SurfaceBoundaryType type)
        {
            if (model == null || model.SurfaceBoundaryType == type)
                return false;
            model.ChangeBoundaryType(type);
            AfterDomainChange();
            return true;
        }

        /// <summary>
        /// Unlike the other setters, this has no no-change check and assumes a model is attached.
        /// </summary>
        public void ChangeSurfaceRadius(double radius)
        {
            model.ChangeSurfaceRadius(radius);
            AfterDomainChange();
        }

        public bool ChangeChannelLength(double length) => ChangeChannelSize(length, model.ChannelWidth, model.ChannelDepth);

        public bool ChangeChannelWidth(double width) => ChangeChannelSize(model.ChannelLength, width, model.ChannelDepth);

        public bool ChangeChannelDepth(double depth) => ChangeChannelSize(model.ChannelLength, model.ChannelWidth, depth);

        /// <summary>
        /// Only the channel mesh resolution changes, so a redraw is enough and the selection and
        /// view are kept.
        /// </summary>
        public bool ChangeNumberOfLongitudinalMeshElements(int m)
        {
            if (model.NumberOfLongitudinalElements == m)
                return false;
            model.ChangeChannelMeshResolution(m, model.NumberOfGirthwiseElements);
            Invalidate();
            return true;
        }

        public bool ChangeNumberOfGirthwiseMeshElements(int n)
        {
            if (model.NumberOfGirthwiseElements == n)
                return false;
            model.ChangeChannelMeshResolution(model.NumberOfLongitudinalElements, n);
            Invalidate();
            return true;
        }

        /// <summary>
        /// IsClose treats a value that differs only by rounding as unchanged.
        /// </summary>
        public bool SetMinimumAspectRatio(double ratio)
        {
            if (MathUtil.IsClose(model.MinimumAspectRatio, ratio))
                return false;
            model.MinimumAspectRatio = ratio;
            return true;
        }

        /// <summary>
        /// Marks the patches the model reports as bad; true when there is any.
        /// </summary>
        public bool CheckPatches()
        {
            if (model == null)
                return false;
            badPatches = model.CheckPatches();
            Invalidate();
            return badPatches.Count > 0;
        }

        public bool UpdatePatch(int rows, int columns, double radialA, double radialC, double circumferentialA, double circumferentialC, int mpNumber)
        {
            var patch = GetSelectedObject<SurfaceMeshPatch>();
            if (patch == null)
                return false;
            var changed = false;
            // Grid parameters are compared exactly. The model is asked to remesh only when one of
            // them differs, and its answer decides whether that counts as a change.
            if (patch.Rows != rows || patch.Columns != columns || patch.RadialA != radialA || patch.RadialC != radialC ||
                patch.CircumferentialA != circumferentialA || patch.CircumferentialC != circumferentialC)
            {
                changed = model.UpdatePatchParameters(patch, rows, columns, radialA, radialC, circumferentialA, circumferentialC);
            }
            // The MP number is set on the patch directly, so a new number alone causes no remesh.
            if (patch.MpNumber != mpNumber)
            {
                patch.MpNumber = mpNumber;
                changed = true;
            }
            Invalidate();
            return changed;
        }

        public void UpdatePatchBoundaryConditions()
        {
            var patch = GetSelectedObject<SurfaceMeshPatch>();
            if (patch == null)
                return;
            model.UpdatePatchBoundaryConditions(patch);
            Invalidate();
        }

        public void RotatePatch(int index)
        {
            var patch = GetSelectedObject<SurfaceMeshPatch>();
            if (patch == null)
                return;
            model.RotatePatch(patch, index);
            Invalidate();
        }

        public void UpdateMeshingAlgorithm(MeshingAlgorithmOptions algorithm)
        {
            var patch = GetSelectedObject<SurfaceMeshPatch>();
            if (patch == null)
                return;
            // The algorithm is stored on the patch before the same model call that the
            // boundary-condition edit uses.
            patch.Algorithm = algorithm;
            model.UpdatePatchBoundaryConditions(patch);
            Invalidate();
        }

        /// <summary>
        /// Applies a node edit from the node list; the curve instance stays selected.
        /// </summary>
        public void UpdatePatchSplittingCurve(Polyline curve, int index, Point3D originalPosition, Point3D? newPosition, LineNodeChangeType changeType)
        {
            // Only Modify can produce a different curve instance. In the other cases result stays
            // the passed curve and the selection is untouched.
            Polyline result = curve;
            switch (changeType)
            {
                case LineNodeChangeType.Modify:
                    result = model.UpdatePatchSplittingCurve(curve, index, originalPosition, newPosition);
                    break;
                case LineNodeChangeType.Delete:
                    model.RemoveCurveNode(curve, index);
                    break;
                case LineNodeChangeType.Insert:
                    model.InsertCurveNode(curve, index, newPosition);
                    break;
                case LineNodeChangeType.Append:
                    // Appending inserts at index Count, after the last node.
                    model.InsertCurveNode(curve, curve.Count, newPosition);
                    break;
            }
            // A different curve from the model replaces the old one in the selection. A null
            // result leaves the selection as it is.
            if (result != null && result != curve)
                Select(result, false);
            Invalidate();
        }

        public void DeleteSelectedObject()
        {
            if (model == null || !selection.HasSelection)
                return;
            var patches = GetSelectedObjects<SurfaceMeshPatch>();
            // Selected waterlines are not in PatchSplittingCurves, so this filter keeps them from
            // being removed.
            var curves = GetSelectedObjects<Polyline>().Where(model.PatchSplittingCurves.Contains).ToList();
            patches.ForEach(model.RemovePatch);
            curves.ForEach(model.RemovePatchSplittingCurve);
            ClearSelection();
            // PatchCountChanged passes the new patch count as its sender, not this control.
            if (patches.Count > 0)
                PatchCountChanged?.Invoke(model.RealizedPatches.Count, EventArgs.Empty);
            if (curves.Count > 0)
                ChangeCommitted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Two selected patches that share a whole edge.
        /// </summary>
        public bool CanMerge()
        {
            var patches = GetSelectedObjects<SurfaceMeshPatch>();
            // Requires exactly two selected patches. The model decides whether they can merge.
            return model != null && patches.Count == 2 && model.CanMergePatches(patches[0], patches[1]);
        }

        public bool CanUnmerge() => model != null && GetSelectedObject<MergedSurfaceMeshPatch>() != null;

        public bool MergePatch()
        {
            if (!CanMerge())
                return false;
            var patches = GetSelectedObjects<SurfaceMeshPatch>();
            var merged = model.MergePatches(patches[0], patches[1]);
            if (merged == null)
                return false;
            Select(merged, false);
            PatchCountChanged?.Invoke(model.RealizedPatches.Count, EventArgs.Empty);
            return true;
        }

        public bool UnmergePatch()
        {
            if (!CanUnmerge())
                return false;
            // The parts replace the merged patch in the selection. An empty result leaves the
            // merged patch selected.
            var parts = model.UnmergePatch(GetSelectedObject<MergedSurfaceMeshPatch>());
            if (parts.Count == 0)
                return false;
            selection.ClearSelection();
            foreach (var part in parts)
                selection.AddSelection(part);
            selectedPatchEdgeIndex = -1;
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            PatchCountChanged?.Invoke(model.RealizedPatches.Count, EventArgs.Empty);
            return true;
        }

        public void MirrorPatches()
        {
            // ZoomToFit includes mirrored patch corners, so the view is refit after they are added
            // or cleared.
            model.MirrorPatches();
            ZoomToFit();
        }

        public void ClearMirroredPatches()
        {
            model.ClearMirroredPatches();
            ZoomToFit();
        }

        public void Reset()
        {
            model.Reset();
            drawnPoints.Clear();
            badPatches = new List<SurfaceMeshPatch>();
            ClearSelection();
            ZoomToFit();
        }

        public void SwitchActiveArea()
        {
            model.SwitchActiveArea();
            Invalidate();
        }

        public void ZoomToFit()
        {
            if (model != null)
            {
                // Starts from the model's extent and widens it by the boundary outline and every
                // mirrored patch corner.
                var extent = model.CalculateExtent();
                double minX = extent.MinX, minY = extent.MinY, maxX = extent.MaxX, maxY = extent.MaxY;
                foreach (var p in BoundaryOutline().Concat(model.MirroredPatches.SelectMany(m => m.CornerPoints)))
                {
                    minX = Math.Min(minX, p.X);
                    minY = Math.Min(minY, p.Y);
                    maxX = Math.Max(maxX, p.X);
                    maxY = Math.Max(maxY, p.Y);
                }
                centerX = (minX + maxX) / 2;
                centerY = (minY + maxY) / 2;
                // The 1e-6 floor prevents division by zero when all points lie on one line or at
                // one point.
                var width = Math.Max(maxX - minX, 1e-6);
                var height = Math.Max(maxY - minY, 1e-6);
                // Fits the tighter axis with a 10% margin, and treats a client side under 50
                // pixels as 50. For example, a 100 by 50 extent in a 600 by 400 control gives 0.9
                // × min(6, 8) = 5.4 pixels per unit.
                scale = 0.9 * Math.Min(Math.Max(ClientSize.Width, 50) / width, Math.Max(ClientSize.Height, 50) / height);
            }
            Invalidate();
        }

        #endregion

        #region Helpers

        private bool ChangeChannelSize(double length, double width, double depth)
        {
            // The call counts as unchanged only when all three sizes are close. A single changed
            // value rebuilds the domain.
            if (MathUtil.IsClose(model.ChannelLength, length) && MathUtil.IsClose(model.ChannelWidth, width) && MathUtil.IsClose(model.ChannelDepth, depth))
                return false;
            model.ChangeChannelSize(length, width, depth);
            AfterDomainChange();
            return true;
        }

        /// <summary>
        /// After a domain change the selection, the bad-patch flags and the view all refer to the
        /// old domain, so all three are reset.
        /// </summary>
        private void AfterDomainChange()
        {
            badPatches = new List<SurfaceMeshPatch>();
            ClearSelection();
            ZoomToFit();
        }

        private void ClearSelection()
        {
            selection.ClearSelection();
            selectedPatchEdgeIndex = -1;
            dragIndex = -1;
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Select(object item, bool add)
        {
            // Without add, the selection becomes just this item. With add, clicking an already
            // selected item removes it.
            if (!add)
                selection.ClearSelection();
            if (add && selection.Items.Contains(item))
                selection.RemoveSelection(item);
            else
                selection.AddSelection(item);
            // Any selection change drops the edge highlight, which belonged to the previously
            // active patch.
            selectedPatchEdgeIndex = -1;
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// For example, at 5.4 pixels per unit the 6-pixel radius is about 1.11 model units.
        /// </summary>
        private double Tolerance => PickPixels / scale;

        /// <summary>
        /// Model Y grows upward and screen Y downward, hence the subtraction. The point (centerX,
        /// centerY) lands at the middle of the client area.
        /// </summary>
        private PointF ToScreen(Point3D p) =>
            new PointF((float)((p.X - centerX) * scale + ClientSize.Width / 2.0), (float)(ClientSize.Height / 2.0 - (p.Y - centerY) * scale));

        /// <summary>
        /// The inverse of ToScreen. New points take the model's Zlevel, or 0 without a model.
        /// </summary>
        private Point3D ToModel(Point p) =>
            new Point3D((p.X - ClientSize.Width / 2.0) / scale + centerX, (ClientSize.Height / 2.0 - p.Y) / scale + centerY, model?.Zlevel ?? 0);

        private List<Point3D> BoundaryOutline() => model?.BoundaryOutline() ?? new List<Point3D>();

        private static double DistanceToSegment(Point3D p, Point3D a, Point3D b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double lengthSquared = dx * dx + dy * dy;
            // t is p's projection onto the segment, clamped so that points past either end measure
            // to the nearer endpoint, and a zero-length segment measures to a. For example, p =
            // (1,1), a = (0,0), b = (2,0) gives t = 0.5 and distance 1. For p = (3,1), t clamps to
            // 1 and the distance is √2.
            double t = lengthSquared > 0 ? Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared)) : 0;
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }

        private static double DistanceToLine(Point3D p, IList<Point3D> points)
        {
            // With fewer than two points there is no segment, so the result stays MaxValue and
            // never passes a tolerance test.
            var distance = double.MaxValue;
            for (int i = 0; i + 1 < points.Count; i++)
                distance = Math.Min(distance, DistanceToSegment(p, points[i], points[i + 1]));
            return distance;
        }

        private static int NearestIndex(Point3D p, IList<Point3D> points, double tolerance)
        {
            var best = -1;
            // Starting from the tolerance means only points within it can win. Because the test is
            // <=, a later point at an equal distance replaces an earlier one. The method returns
            // -1 when no point is close enough.
            var bestDistance = tolerance;
            for (int i = 0; i < points.Count; i++)
            {
                var d = Math.Sqrt((points[i].X - p.X) * (points[i].X - p.X) + (points[i].Y - p.Y) * (points[i].Y - p.Y));
                if (d <= bestDistance)
                {
                    best = i;
                    bestDistance = d;
                }
            }
            return best;
        }

        /// <summary>
        /// The grid side of the patch that runs from corner i to corner (i + 1) % 4.
        /// </summary>
        private static List<Point3D> PatchEdge(MeshPatchBase patch, int edge)
        {
            var corners = patch.CornerPoints;
            // The last edge wraps from corner 3 back to corner 0.
            Point3D from = corners[edge], to = corners[(edge + 1) % corners.Length];
            // Picks the boundary polyline whose two ends lie closest to the two corners, trying
            // both directions and keeping the smaller sum of end distances.
            return patch.GetBoundaryElements().OrderBy(s => Math.Min(s[0].DistanceTo(from) + s[s.Count - 1].DistanceTo(to), s[0].DistanceTo(to) + s[s.Count - 1].DistanceTo(from))).First();
        }

        #endregion

        #region Mouse

        // Letters typed on the canvas are the tool keys, not menu mnemonics.
        protected override bool IsInputChar(char charCode) => true;

        /// <summary>
        /// Every key press is marked handled so typed tool letters go no further.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus is taken before the model check, so the canvas gets keys even when no model is
            // attached.
            Focus();
            if (model == null)
                return;
            MouseDownWithModel(e);
            // The panels that a selection shows may take the focus; the tool keys need it here.
            Focus();
        }

        private void MouseDownWithModel(MouseEventArgs e)
        {
            var point = ToModel(e.Location);
            // Ctrl or Shift adds to the selection instead of replacing it. Only the patch tool
            // uses this.
            var add = (ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
            switch (SelectionMode)
            {
                case ToolSelectionMode.DrawLineSplittingCurve:
                    if (e.Button == MouseButtons.Left)
                    {
                        drawnPoints.Add(point);
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        // A right click finishes the line curve. Fewer than two points are
                        // discarded without creating a curve.
                        if (drawnPoints.Count >= 2)
                        {
                            model.AddPatchSplittingCurve(new Polyline(drawnPoints, PolylineType.PatchSplittingCurve));
                            ChangeCommitted?.Invoke(this, EventArgs.Empty);
                        }
                        drawnPoints.Clear();
                    }
                    break;
                case ToolSelectionMode.DrawEllipticalSplittingCurve:
                    // A right click cancels the elliptical curve, even when no point has been
                    // clicked yet.
                    if (e.Button == MouseButtons.Right)
                    {
                        drawnPoints.Clear();
                        EllipticalCurveDrawingStatusChanged?.Invoke(this, new EllipticalCurveDrawingStatusChangedEventArgs(EllipticalCurveDrawingStatus.Reset));
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        drawnPoints.Add(point);
                        // The third click (start, end, then a point on the curve) creates the
                        // curve and clears the points. The count is then 0, so the status falls
                        // through to PointOnCurveSpecified.
                        if (drawnPoints.Count == 3)
                        {
                            model.AddEllipticalSplittingCurve(drawnPoints[0], drawnPoints[1], drawnPoints[2]);
                            drawnPoints.Clear();
                            ChangeCommitted?.Invoke(this, EventArgs.Empty);
                        }
                        var status = drawnPoints.Count == 1 ? EllipticalCurveDrawingStatus.StartingPointSpecified
                            : drawnPoints.Count == 2 ? EllipticalCurveDrawingStatus.EndingPointSpecified
                            : EllipticalCurveDrawingStatus.PointOnCurveSpecified;
                        EllipticalCurveDrawingStatusChanged?.Invoke(this, new EllipticalCurveDrawingStatusChangedEventArgs(status));
                    }
                    break;
                case ToolSelectionMode.SelectCurve:
                    if (e.Button == MouseButtons.Left)
                        MouseDownSelectCurve(point);
                    break;
                case ToolSelectionMode.SelectPatch:
                    if (e.Button == MouseButtons.Left)
                        MouseDownSelectPatch(point, add);
                    break;
                // In create mode, a right click drops a picked-up corner without moving it.
                case ToolSelectionMode.CreatePatch:
                    if (e.Button == MouseButtons.Left)
                        MouseDownCreatePatch(point);
                    else if (e.Button == MouseButtons.Right)
                        dragIndex = -1;
                    break;
            }
            Invalidate();
        }

        private void MouseDownSelectCurve(Point3D point)
        {
            var curve = GetSelectedObject<Polyline>();
            // When a curve is already selected, a click near one of its nodes starts a node drag
            // instead of a new pick. The node index is sent as the sender of DragSplitLineNode.
            if (curve != null)
            {
                dragIndex = NearestIndex(point, curve.Points, Tolerance);
                if (dragIndex >= 0)
                {
                    dragOriginal = new Point3D(curve[dragIndex].X, curve[dragIndex].Y, curve[dragIndex].Z);
                    dragged = false;
                    DragSplitLineNode?.Invoke(dragIndex, EventArgs.Empty);
                    return;
                }
            }
            // Otherwise the nearest splitting curve or waterline within the tolerance is selected,
            // and a click on empty space clears the selection.
            var picked = model.PatchSplittingCurves.Concat(model.Waterlines)
                .Select(c => new { Curve = c, Distance = DistanceToLine(point, c.Points) })
                .Where(c => c.Distance <= Tolerance)
                .OrderBy(c => c.Distance)
                .FirstOrDefault();
            if (picked != null)
                Select(picked.Curve, false);
            else if (selection.HasSelection)
                ClearSelection();
        }

        private void MouseDownSelectPatch(Point3D point, bool add)
        {
            var active = GetSelectedObject<SurfaceMeshPatch>();
            // With an active patch and no modifier, a corner within reach starts a corner drag and
            // an edge within reach becomes the selected edge. Both take priority over picking
            // another patch.
            if (active != null && !add)
            {
                dragIndex = NearestIndex(point, active.CornerPoints, Tolerance);
                if (dragIndex >= 0)
                {
                    dragOriginal = new Point3D(active.CornerPoints[dragIndex].X, active.CornerPoints[dragIndex].Y, active.CornerPoints[dragIndex].Z);
                    dragged = false;
                    return;
                }
                // Edges are tried from 0 to 3, so when two edges are within reach the lower index
                // wins.
                for (int edge = 0; edge < 4; edge++)
                {
                    if (DistanceToLine(point, PatchEdge(active, edge)) <= Tolerance)
                    {
                        selectedPatchEdgeIndex = edge;
                        Invalidate();
                        SelectedPatchEdgeChanged?.Invoke(this, EventArgs.Empty);
                        return;
                    }
                }
            }
            // The model also reports which corner of the picked patch was hit. A negative value
            // means none was hit.
            var patch = model.SelectPatch(point, Tolerance, out int corner);
            if (patch != null)
            {
                Select(patch, add);
                // A corner hit on a fresh pick starts a drag at once, so one press can select a
                // patch and grab its corner.
                if (!add && corner >= 0)
                {
                    dragIndex = corner;
                    dragOriginal = new Point3D(patch.CornerPoints[corner].X, patch.CornerPoints[corner].Y, patch.CornerPoints[corner].Z);
                    dragged = false;
                }
            }
            else if (!add && selection.HasSelection)
            {
                ClearSelection();
            }
        }

        /// <summary>
        /// A click inside a region makes a patch there; a click at a corner of a patch picks the
        /// corner up and the next click puts it down.
        /// </summary>
        private void MouseDownCreatePatch(Point3D point)
        {
            var active = GetSelectedObject<SurfaceMeshPatch>();
            // A corner held since the previous click is put down at this click point, and the
            // click does nothing else.
            if (dragIndex >= 0 && active != null)
            {
                var index = dragIndex;
                dragIndex = -1;
                model.UpdatePatchCornerPoint(active, index, dragOriginal, point);
                ChangeCornerPoints?.Invoke(this, EventArgs.Empty);
                return;
            }
            // CreatePatch returns a patch both when it makes a new one and when the click hits an
            // existing corner. Only a change in the count tells the two cases apart.
            var count = model.RealizedPatches.Count;
            var patch = model.CreatePatch(point, Tolerance, out int corner);
            if (patch == null)
                return;
            var created = model.RealizedPatches.Count != count;
            if (created)
                PatchCountChanged?.Invoke(model.RealizedPatches.Count, EventArgs.Empty);
            Select(patch, false);
            // A corner of an existing patch is picked up. dragged is set now so the magenta marker
            // follows the pointer until the next click puts the corner down.
            if (!created && corner >= 0)
            {
                dragIndex = corner;
                dragOriginal = new Point3D(patch.CornerPoints[corner].X, patch.CornerPoints[corner].Y, patch.CornerPoints[corner].Z);
                dragged = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (model == null)
                return;
            // The position is sent as the sender of CurrentMousePositionChanged.
            mousePosition = ToModel(e.Location);
            CurrentMousePositionChanged?.Invoke(mousePosition, EventArgs.Empty);
            // Only a curve node moves live. A patch corner stays in place until release, and only
            // its marker follows the pointer.
            if (dragIndex >= 0 && e.Button == MouseButtons.Left)
            {
                dragged = true;
                var curve = GetSelectedObject<Polyline>();
                if (SelectionMode == ToolSelectionMode.SelectCurve && curve != null)
                {
                    // The live node is moved for feedback. The model sees only the final edit on
                    // mouse up.
                    curve[dragIndex].X = mousePosition.X;
                    curve[dragIndex].Y = mousePosition.Y;
                    DragSplitLineNode?.Invoke(dragIndex, EventArgs.Empty);
                }
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Create mode puts its corner down on the next mouse down, so mouse up leaves that
            // drag alone.
            if (model == null || dragIndex < 0 || SelectionMode == ToolSelectionMode.CreatePatch)
                return;
            var index = dragIndex;
            // The drag ends here whether or not anything moved.
            dragIndex = -1;
            if (!dragged)
                return;
            var target = ToModel(e.Location);
            var curve = GetSelectedObject<Polyline>();
            var patch = GetSelectedObject<SurfaceMeshPatch>();
            if (SelectionMode == ToolSelectionMode.SelectCurve && curve != null)
            {
                // The drag moved the node in place; the model gets the edit from the original position.
                curve[index].X = dragOriginal.X;
                curve[index].Y = dragOriginal.Y;
                var result = model.UpdatePatchSplittingCurve(curve, index, dragOriginal, target);
                if (result != null && result != curve)
                    Select(result, false);
                DragSplitLineNode?.Invoke(index, EventArgs.Empty);
                ChangeCommitted?.Invoke(this, EventArgs.Empty);
            }
            else if (SelectionMode == ToolSelectionMode.SelectPatch && patch != null)
            {
                // The model moves the corner from its original position to the release point.
                model.UpdatePatchCornerPoint(patch, index, dragOriginal, target);
                ChangeCornerPoints?.Invoke(this, EventArgs.Empty);
            }
            Invalidate();
        }

        #endregion

        #region Drawing

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (model == null)
                return;
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Items are drawn back to front: outline, mirrored grids, realized patches, curves,
            // waterlines, then the active item and any curve in progress on top.
            using (var pen = new Pen(Color.DimGray, 1.5f))
            {
                var outline = BoundaryOutline();
                // DrawPolygon closes the outline back to its first point.
                if (outline.Count > 1)
                    g.DrawPolygon(pen, outline.Select(ToScreen).ToArray());
            }

            using (var pen = new Pen(Color.LightGray))
            {
                foreach (var patch in model.MirroredPatches)
                    DrawGrid(g, pen, patch);
            }
            using (var pen = new Pen(Color.SteelBlue))
            using (var selectedPen = new Pen(Color.DarkOrange, 1.5f))
            using (var badBrush = new SolidBrush(Color.FromArgb(90, Color.Red)))
            using (var selectedBrush = new SolidBrush(Color.FromArgb(60, Color.Orange)))
            {
                foreach (var patch in model.RealizedPatches)
                {
                    var selected = selection.Items.Contains(patch);
                    // The bad-patch fill takes precedence over the selected fill. The cast gives
                    // null for other patch types, so they are never matched.
                    if (badPatches.Contains(patch as SurfaceMeshPatch))
                        FillPatch(g, badBrush, patch);
                    else if (selected)
                        FillPatch(g, selectedBrush, patch);
                    DrawGrid(g, selected ? selectedPen : pen, patch);
                }
            }

            foreach (var curve in model.PatchSplittingCurves)
                DrawCurve(g, Color.ForestGreen, 2f, curve);
            foreach (var curve in model.Waterlines)
                DrawCurve(g, Color.Navy, 2.5f, curve);

            DrawActiveItem(g);
            DrawInProgress(g);

            if (badPatches.Count > 0)
            {
                g.DrawString(string.Format("{0} patch(es) fail the check: below the minimum aspect ratio or overlapping.", badPatches.Count),
                    Font, Brushes.Red, 4, 4);
            }
        }

        private void DrawActiveItem(System.Drawing.Graphics g)
        {
            if (selection.ActiveItem is Polyline curve)
            {
                DrawCurve(g, Color.Red, 2.5f, curve);
                foreach (var p in curve.Points)
                    DrawMarker(g, Brushes.Red, p);
            }
            else if (selection.ActiveItem is MeshPatchBase patch && patch.Rows > 0 && patch.Columns > 0)
            {
                // An edge index outside 0 to 3 draws no highlight.
                if (selectedPatchEdgeIndex >= 0 && selectedPatchEdgeIndex < 4)
                {
                    using (var pen = new Pen(Color.Magenta, 4f))
                        g.DrawLines(pen, PatchEdge(patch, selectedPatchEdgeIndex).Select(ToScreen).ToArray());
                }
                foreach (var p in patch.CornerPoints)
                    DrawMarker(g, Brushes.DarkOrange, p);
                // The magenta marker shows where a dragged patch corner will land. Curve nodes
                // move themselves, so they need no marker.
                if (dragIndex >= 0 && dragged && SelectionMode != ToolSelectionMode.SelectCurve && mousePosition != null)
                    DrawMarker(g, Brushes.Magenta, mousePosition);
            }
        }

        private void DrawInProgress(System.Drawing.Graphics g)
        {
            if (drawnPoints.Count == 0)
                return;
            using (var pen = new Pen(Color.ForestGreen, 1.5f) { DashStyle = DashStyle.Dash })
            {
                var points = drawnPoints.Select(ToScreen).ToList();
                // The line tool draws a rubber-band segment from the last point to the pointer.
                // The elliptical tool shows only its clicked points.
                if (mousePosition != null && SelectionMode == ToolSelectionMode.DrawLineSplittingCurve)
                    points.Add(ToScreen(mousePosition));
                if (points.Count > 1)
                    g.DrawLines(pen, points.ToArray());
            }
            foreach (var p in drawnPoints)
                DrawMarker(g, Brushes.ForestGreen, p);
        }

        private void DrawCurve(System.Drawing.Graphics g, Color color, float width, Polyline curve)
        {
            // DrawLines needs at least two points.
            if (curve.Count < 2)
                return;
            using (var pen = new Pen(color, width))
                g.DrawLines(pen, curve.Points.Select(ToScreen).ToArray());
        }

        private void DrawMarker(System.Drawing.Graphics g, Brush brush, Point3D p)
        {
            var s = ToScreen(p);
            // Draws a 6-pixel square centered on the point.
            g.FillRectangle(brush, s.X - 3, s.Y - 3, 6, 6);
        }

        private void DrawGrid(System.Drawing.Graphics g, Pen pen, MeshPatchBase patch)
        {
            // Each grid line needs two points, so grids smaller than 2 by 2 are skipped.
            if (patch.Rows < 2 || patch.Columns < 2)
                return;
            // Each row is drawn across all columns, then each column down all rows, which together
            // form the mesh lines.
            for (int r = 0; r < patch.Rows; r++)
                g.DrawLines(pen, Enumerable.Range(0, patch.Columns).Select(c => ToScreen(patch[r, c])).ToArray());
            for (int c = 0; c < patch.Columns; c++)
                g.DrawLines(pen, Enumerable.Range(0, patch.Rows).Select(r => ToScreen(patch[r, c])).ToArray());
        }

        private void FillPatch(System.Drawing.Graphics g, Brush brush, MeshPatchBase patch)
        {
            if (patch.Rows < 2 || patch.Columns < 2)
                return;
            // The patch is filled as one polygon from its boundary ring, not cell by cell.
            g.FillPolygon(brush, patch.BoundaryRing().Select(ToScreen).ToArray());
        }

        #endregion
    }
}
