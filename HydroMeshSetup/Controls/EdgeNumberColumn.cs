/*
 * Grid column that cannot be edited, stays in place during horizontal scrolling and cannot be
 * resized.
 */
using System.Windows.Forms;

namespace HydroMeshSetup.Controls
{
    public class EdgeNumberColumn : DataGridViewColumn
    {
        public EdgeNumberColumn() : base(new EdgeNumberCell())
        {
            this.ReadOnly = true;
            this.Frozen = true;
            this.Resizable = DataGridViewTriState.False;
        }
    }
}
