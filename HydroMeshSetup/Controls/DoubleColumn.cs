/*
 * Grid column type whose cells edit numbers through a DoubleTextBox. The column holds an
 * ErrorMessage and a Predicate, and each cell copies them onto the editing control whenever
 * editing starts, so one column-level setting applies to every row.
 */
using System;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls
{
    public class DoubleColumn : DataGridViewColumn
    {
        public DoubleColumn()
            : base(new DoubleCell())
        { }
        
        public string ErrorMessage { get; set; }

        public Predicate<double> Predicate { get; set; }
    }

    public class DoubleCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get
            {
                return typeof(DoubleTextBox);
            }
        }

        /// <summary>
        /// DataGridView caches editing controls by type, so the same DoubleTextBox can serve cells
        /// in other columns; copying on every edit start keeps it from carrying over another
        /// column's settings. The casts fail silently, leaving the control as it was, when the
        /// editor is another type or the owning column is not a DoubleColumn.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var editingControl = this.DataGridView.EditingControl as DoubleTextBox;
            var doubleColumn = this.OwningColumn as DoubleColumn;
            if (editingControl != null && doubleColumn != null)
            {
                editingControl.ErrorMessage = doubleColumn.ErrorMessage;
                editingControl.Predicate = doubleColumn.Predicate;
            }
        }
    }
}
