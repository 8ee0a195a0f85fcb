/*
 * Column for the stretch Q value, edited through the same DoubleTextBox as DoubleColumn. Here the
 * rule is fixed in the cell rather than set on the column.
 */
using System;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls
{
    public class StretchQColumn : DataGridViewColumn
    {
        public StretchQColumn()
            : base(new StretchQCell())
        { }
    }

    public class StretchQCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get
            {
                return typeof(DoubleTextBox);
            }
        }

        /// <summary>
        /// Each edit start sets the rule again, because the DoubleTextBox may be reused from a
        /// DoubleColumn. Zero is rejected, and so is -0.0, which compares equal to 0. A value such
        /// as -0.5 passes.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var editingControl = this.DataGridView.EditingControl as DoubleTextBox;
            if (editingControl != null)
            {
                editingControl.ErrorMessage = "Q cannot be zero";
                editingControl.Predicate = x => x != 0;
            }
        }
    }
}
