/*
 * Grid where Enter or Return ends the current edit and is consumed instead of moving the
 * selection, and each paint starts from a cleared white surface.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls;

public class WorkaroundDataGridView : DataGridView
{
    protected override bool ProcessDialogKey(Keys keyData)
    {
        if (keyData == Keys.Enter || keyData == Keys.Return)
        {
            // Returning true stops the base grid from also handling the key.
            EndEdit();
            return true;
        }
        else
        {
            return base.ProcessDialogKey(keyData);
        }
    }

    //Workaround DataGridViewCheckBoxCell from having an odd box painted over it
    //from reported bug https://stackoverflow.com/questions/26918147/unwanted-square-drawn-over-datagridviewcheckboxcell-when-leaving-datagridview-if
    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.Clear(Color.White);
        base.OnPaint(e);
    }
}
