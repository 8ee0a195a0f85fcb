/*
 * A user control that lists the nodes of one polyline in a tree view. It lets the user retype a
 * node's X or Y, insert a midpoint, append a node or remove the selected node. The control never
 * edits the curve itself. Each action raises LineNodeChanged with the curve, the node index, the
 * proposed position and the kind of change. After the handlers return, the list is rebuilt from
 * the curve, so it shows whatever the handlers did. GenerateTreeNodes attaches the curve, and the
 * edits do nothing useful before it is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using HydroMeshSetup.Controls;
using HydroMeshSetup.DomainLayer;
using Point3D = Galdalor.Sesam.HydroMesh.Geometries.Point3D;
using Polyline = Galdalor.Sesam.HydroMesh.Geometries.Polyline;

namespace HydroMeshSetup
{
    /// <summary>
    /// Lists the nodes of a splitting curve or waterline and edits them. LineNodeChanged is raised
    /// before the curve changes; the list is re-read from the curve afterwards.
    /// </summary>
    public class SplitLineController : UserControl
    {
        /// <summary>
        /// HideSelection is off so the selected node stays highlighted while focus is in the
        /// coordinate boxes.
        /// </summary>
        private readonly TreeView nodeTreeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly DoubleTextBox xTextBox = new DoubleTextBox { Width = 110 };
        private readonly DoubleTextBox yTextBox = new DoubleTextBox { Width = 110 };
        private readonly Button insertButton = new Button { Text = "Insert", Width = 70 };
        private readonly Button appendButton = new Button { Text = "Append", Width = 70 };
        private readonly Button removeButton = new Button { Text = "Remove", Width = 70 };
        /// <summary>
        /// The curve being listed. It is null until GenerateTreeNodes is called.
        /// </summary>
        private Polyline curve;

        public SplitLineController()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 100, FlowDirection = FlowDirection.LeftToRight };
            panel.Controls.Add(new Label { Text = "X", Width = 20, TextAlign = ContentAlignment.MiddleLeft });
            panel.Controls.Add(xTextBox);
            panel.SetFlowBreak(xTextBox, true);
            panel.Controls.Add(new Label { Text = "Y", Width = 20, TextAlign = ContentAlignment.MiddleLeft });
            panel.Controls.Add(yTextBox);
            panel.SetFlowBreak(yTextBox, true);
            panel.Controls.Add(insertButton);
            panel.Controls.Add(appendButton);
            panel.Controls.Add(removeButton);
            Controls.Add(nodeTreeView);
            Controls.Add(panel);
            Controls.Add(new Label { Text = "Curve nodes", Dock = DockStyle.Top, Height = 20 });

            xTextBox.ErrorMessage = yTextBox.ErrorMessage = "The coordinate should be a number";
            xTextBox.ValueCommitted += CoordinateCommitted;
            yTextBox.ValueCommitted += CoordinateCommitted;
            nodeTreeView.AfterSelect += (s, e) => ShowCoordinates();
            insertButton.Click += (s, e) => InsertNode();
            appendButton.Click += (s, e) => AppendNode();
            removeButton.Click += (s, e) => RemoveNode();
            removeButton.Enabled = false;
        }

        public event EventHandler<LineNodeChangedEventArgs> LineNodeChanged;

        /// <summary>
        /// Returns -1 when no node is selected. Tree node order matches curve index because
        /// RefreshNodes adds the nodes in order.
        /// </summary>
        private int SelectedIndex => nodeTreeView.SelectedNode?.Index ?? -1;

        public void GenerateTreeNodes(Polyline polyline)
        {
            curve = polyline;
            RefreshNodes(0);
        }

        public void ShowSelectedNode(int index)
        {
            if (curve == null || index < 0 || index >= nodeTreeView.Nodes.Count)
                return;
            // Only this node's label is rewritten, so the rest of the list and its selection are
            // left alone.
            nodeTreeView.Nodes[index].Text = NodeText(index);
            nodeTreeView.SelectedNode = nodeTreeView.Nodes[index];
            ShowCoordinates();
        }

        public void EnableRemove(bool enable)
        {
            removeButton.Enabled = enable;
        }

        private string NodeText(int i) =>
            string.Format("{0}: X={1}  Y={2}", i, ParserHelper.FormatDouble("0.000", curve[i].X), ParserHelper.FormatDouble("0.000", curve[i].Y));

        private void RefreshNodes(int selectedIndex)
        {
            nodeTreeView.BeginUpdate();
            nodeTreeView.Nodes.Clear();
            if (curve != null)
            {
                for (int i = 0; i < curve.Count; i++)
                    nodeTreeView.Nodes.Add(NodeText(i));
            }
            nodeTreeView.EndUpdate();
            // The old index is clamped into range. For example, index 5 on a 5-node list selects
            // node 4, the new last node after a delete of the last node.
            if (nodeTreeView.Nodes.Count > 0)
                nodeTreeView.SelectedNode = nodeTreeView.Nodes[Math.Max(0, Math.Min(selectedIndex, nodeTreeView.Nodes.Count - 1))];
            ShowCoordinates();
        }

        private void ShowCoordinates()
        {
            var i = SelectedIndex;
            xTextBox.Text = i >= 0 ? ParserHelper.Format(curve[i].X) : string.Empty;
            yTextBox.Text = i >= 0 ? ParserHelper.Format(curve[i].Y) : string.Empty;
        }

        private void Raise(int index, Point3D newPosition, LineNodeChangeType type, int selectAfter)
        {
            // Handlers run before the refresh, so the list shows the change only if a handler has
            // applied it to the curve.
            LineNodeChanged?.Invoke(this, new LineNodeChangedEventArgs(curve, index, newPosition, type));
            RefreshNodes(selectAfter);
        }

        private void CoordinateCommitted(object sender, ValueCommittedEventArgs args)
        {
            var i = SelectedIndex;
            if (!args.IsValid || i < 0)
                return;
            // Only the box that fired supplies a new value. The other coordinate is taken from the
            // curve.
            var x = sender == xTextBox ? (double)args.Result : curve[i].X;
            var y = sender == yTextBox ? (double)args.Result : curve[i].Y;
            // An unchanged value raises no event, for example when a box is left without being
            // edited.
            if (x == curve[i].X && y == curve[i].Y)
                return;
            // Z is kept because the boxes edit only X and Y.
            Raise(i, new Point3D(x, y, curve[i].Z), LineNodeChangeType.Modify, i);
        }

        /// <summary>
        /// A new node halfway between the selected node and the one before it.
        /// </summary>
        private void InsertNode()
        {
            if (curve == null || curve.Count < 2)
                return;
            // With nothing or node 0 selected, the insert goes between nodes 0 and 1. For example,
            // selecting node 3 of (0,0),(2,0),(4,0),(6,0) inserts (5,0) at index 3 and keeps index
            // 3 selected, which is the new node.
            var i = Math.Max(1, SelectedIndex);
            Point3D a = curve[i - 1], b = curve[i];
            Raise(i, new Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2), LineNodeChangeType.Insert, i);
        }

        /// <summary>
        /// A new last node, one last segment further on.
        /// </summary>
        private void AppendNode()
        {
            if (curve == null || curve.Count < 2)
                return;
            var last = curve.Count - 1;
            Point3D a = curve[last - 1], b = curve[last];
            // The new point is b + (b − a) with b's Z. For example, last nodes (4,0) and (6,1)
            // give (8,2). The selection then moves to last + 1, the new node.
            Raise(last, new Point3D(2 * b.X - a.X, 2 * b.Y - a.Y, b.Z), LineNodeChangeType.Append, last + 1);
        }

        private void RemoveNode()
        {
            var i = SelectedIndex;
            if (curve == null || i < 0)
                return;
            // A delete carries no position. The same index is reselected and is clamped if it was
            // the last node.
            Raise(i, null, LineNodeChangeType.Delete, i);
        }
    }
}
