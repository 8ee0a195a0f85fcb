/*
 * Column and cell pair that edits through a DoubleValueTextBox instead of a DoubleTextBox.
 * Settings flow one way: the column stores ErrorMessage and Predicate, and each cell pushes them
 * into the hosted editor at the start of every edit.
 */
using System;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls
{
    public class DoubleValueColumn : DataGridViewColumn
    {
        public DoubleValueColumn()
            : base(new DoubleValueCell())
        { }

        public string ErrorMessage { get; set; }

        public Predicate<double> Predicate { get; set; }
    }

    public class DoubleValueCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get
            {
                return typeof(DoubleValueTextBox);
            }
        }

        /// <summary>
        /// Runs after the grid has created or reused the DoubleValueTextBox from EditType. The base
        /// call is made first, and then this column's rule is applied. If the column is not a
        /// DoubleValueColumn, both properties keep whatever the reused editor last held.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var editingControl = this.DataGridView.EditingControl as DoubleValueTextBox;
            var doubleColumn = this.OwningColumn as DoubleValueColumn;
            if (editingControl != null && doubleColumn != null)
            {
                editingControl.ErrorMessage = doubleColumn.ErrorMessage;
                editingControl.Predicate = doubleColumn.Predicate;
            }
        }
    }
}
