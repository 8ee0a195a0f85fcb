/*
 * Grid cell that draws an edge as two outlined green node circles joined by a line. The first node
 * is labelled with the row index and the second with the next index, which wraps so that four rows
 * form a closed loop.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls;

public class EdgeNumberCell : DataGridViewCell
{
    private const float Margin = 2f;
    /// <summary>
    /// Shared by all cells for the connecting line and the circle outlines.
    /// </summary>
    private static readonly Pen BorderPen = new(Brushes.Black, 1.0f);

    // Mono formats the value of every painted cell and needs a type to format it to.
    public override System.Type FormattedValueType => typeof(string);

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.InterpolationMode = InterpolationMode.High;
        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

        var cell = cellBounds;

        // The origin is shifted past the left and top borders, and the right and bottom border
        // widths are trimmed, so drawing stays inside the borders.
        var borderWidths = BorderWidths(advancedBorderStyle);
        cell.Offset(borderWidths.X, borderWidths.Y);

        cell.Width -= borderWidths.Right;
        cell.Height -= borderWidths.Bottom;

        var font = DataGridView.Font;

        // Nodes are squares as tall as the inner cell minus a margin above and below. A
        // 24-pixel-high inner cell gives 20-pixel circles.
        var nodeSize = cell.Height - Margin * 2;
        var node1 = new RectangleF(cell.X + Margin, cell.Y + Margin, nodeSize, nodeSize);
        var node1Center = new PointF(node1.X + node1.Width / 2f, node1.Y + node1.Height / 2f);

        // The second node sits the same margin in from the right edge, so the connecting line
        // spans the cell width between the two centres.
        var node2 = new RectangleF(cell.Width + cell.X - nodeSize - Margin, cell.Y + Margin, nodeSize, nodeSize);
        var node2Center = new PointF(node2.X + node2.Width / 2f, node2.Y + node2.Height / 2f);

        var selected = (dataGridViewElementState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;

        // The background is filled first so that the line and circles draw over it; the highlight
        // colour marks a selected cell.
        graphics.FillRectangle(selected ? SystemBrushes.Highlight : Brushes.White, cell);
        graphics.Flush();

        graphics.DrawLine(BorderPen, node1Center, node2Center);

        graphics.FillEllipse(Brushes.Green, node1);
        graphics.DrawEllipse(BorderPen, node1);

        graphics.FillEllipse(Brushes.Green, node2);
        graphics.DrawEllipse(BorderPen, node2);

        using var stringFormat = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center,
        };

        var node1Label = rowIndex.ToString();
        // Labels wrap after index 3. Row 1 reads 1 to 2, while row 3 reads 3 to 0.
        var node2Label = (rowIndex == 3 ? 0 : rowIndex + 1).ToString();

        graphics.DrawString(node1Label, font, Brushes.Black, node1Center.X, node1Center.Y, stringFormat);
        graphics.DrawString(node2Label, font, Brushes.Black, node2Center.X, node2Center.Y, stringFormat);
    }
}
