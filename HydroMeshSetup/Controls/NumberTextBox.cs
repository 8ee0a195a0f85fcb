/*
 * Base text box for numeric entry that also serves as a DataGridView editing control. Keystrokes
 * are filtered by NumberType. Enter or losing focus calls the subclass ForceValidation, which goes
 * through OnCommitValue: it validates the trimmed text, flags failure with a red background and a
 * tooltip, sets HasError and raises ValueCommitted. Any text change clears the error state and
 * marks the grid cell dirty, so the value stays unchecked until the next commit.
 */
using System;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls;

public enum NumberType { Double, Integer };

public delegate void ValueCommittedEventHandler(object sender, ValueCommittedEventArgs args);

public abstract class NumberTextBox : TextBox, IDataGridViewEditingControl
{
    private DataGridView dataGridView;
    /// <summary>
    /// Set on every text change, and read or reset by the grid through EditingControlValueChanged.
    /// While it is false, PageUp and PageDown go to the grid.
    /// </summary>
    private bool valueChanged;

    protected NumberTextBox()
    {
    }

    protected abstract NumberType NumberType { get; }

    public abstract void ForceValidation();

    public event ValueCommittedEventHandler ValueCommitted;

    public string ErrorMessage { get; set; }

    public bool HasError { get; private set; }

    /// <summary>
    /// Subclasses override this to parse the text and apply their predicate. OnCommitValue hands it
    /// to the validator as the check.
    /// </summary>
    public virtual bool IsTextValid() => true;

    protected override void OnTextChanged(EventArgs e)
    {
        // Dropping the old error first keeps new text from showing a stale red background or
        // tooltip before it is committed again.
        ClearError();
        base.OnTextChanged(e);
        NotifyDataGridViewOfValueChange();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        // The base handler runs first, then the subclass commits the value.
        ForceValidation();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.KeyCode == Keys.Enter)
        {
            ForceValidation();
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        switch (e.KeyChar)
        {
            // A second '-' is blocked unless the selection holding the existing one is about to be
            // replaced, or it follows the exponent marker, as in -1e-5.
            case '-':
                {
                    if (Text.Contains("-"))
                    {
                        e.Handled = !SelectedText.Contains("-") && !(SelectionStart > 0 && char.ToLower(Text[SelectionStart - 1]) == 'e');
                    }

                    break;
                }
            case '.':
                {
                    // Integers never accept '.'. Doubles accept it only if the text has no point
                    // yet, so a second point is swallowed.
                    e.Handled = NumberType == NumberType.Integer || Text.Contains(".");
                    break;
                }
            case 'e':
                {
                    // Only a lower-case 'e' key passes, but an existing 'e' or 'E' in the text
                    // blocks another one.
                    e.Handled = NumberType == NumberType.Integer || Text.ToLower().Contains("e");
                    break;
                }

            default:
                {
                    // Any other key passes only if it is Enter, Backspace or a Unicode number
                    // character. Letters, spaces and '+' are dropped.
                    if (e.KeyChar != (char)Keys.Enter && e.KeyChar != (char)Keys.Back && !char.IsNumber(e.KeyChar))
                    {
                        e.Handled = true;
                    }
                    break;
                }
        }
    }

    protected void OnValueCommitted(object value, bool isValid)
    {
        ValueCommitted?.Invoke(this, new ValueCommittedEventArgs(value, isValid));
    }

    protected T OnCommitValue<T>()
    {
        // Wraps the trimmed text, ErrorMessage and a check that ignores its argument and calls
        // IsTextValid on the current text.
        var result = ValidationHelper.Validate<T>(new ValidationCandidate<T>(Text.Trim(), ErrorMessage, _ => IsTextValid()));

        // Outside a grid the box colours itself; inside a grid the cell style owns the background.
        if (dataGridView == null)
        {
            BackColor = result.IsValid ? System.Drawing.Color.White : System.Drawing.Color.Red;
        }

        errorToolTip.ShowAlways = !result.IsValid;
        errorToolTip.Active = !result.IsValid;

        // On failure all text is selected so the next keystroke replaces it, and the tooltip
        // appears two pixels right of the box.
        if (!result.IsValid)
        {
            Focus();
            SelectAll();
            errorToolTip.Show(result.ErrorMessage, this, Width + 2, 0);
        }

        HasError = !result.IsValid;

        // Listeners hear every commit, valid or not, together with the validator's value.
        OnValueCommitted(result.CommittedValue, result.IsValid);

        return result.CommittedValue;
    }

    #region IDataGridViewEditingControl

    /// <summary>
    /// One tooltip per box. It is reused for each error and switched off by ClearError.
    /// </summary>
    private readonly ToolTip errorToolTip = new();

    public Cursor EditingPanelCursor => Cursors.IBeam;

    public DataGridView EditingControlDataGridView
    {
        get => dataGridView;
        set => dataGridView = value;
    }

    public object EditingControlFormattedValue
    {
        get => Text;

        set
        {
            // The extra notify marks the cell dirty even when the text is unchanged and no
            // TextChanged fires. A null value makes ToString throw.
            Text = value.ToString();
            NotifyDataGridViewOfValueChange();
        }
    }

    public bool RepositionEditingControlOnValueChange => false;

    public int EditingControlRowIndex { get; set; }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => Text;

    /// <summary>
    /// The box keeps Left or Right only while the caret can still move that way. It keeps Home and
    /// End unless all text is selected, PageUp and PageDown only after an edit, and Delete while
    /// text lies at or after the caret. Other keys go to the box only when the grid does not want
    /// them.
    /// </summary>
    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Right:
                {
                    if (SelectionLength == 0 && SelectionStart == Text.Length)
                    {
                        return false;
                    }

                    return true;
                }

            case Keys.Left:
                {
                    if (SelectionLength == 0 && SelectionStart == 0)
                    {
                        return false;
                    }

                    return true;
                }

            case Keys.Home:
            case Keys.End:
                {
                    if (SelectionLength == Text.Length)
                    {
                        return false;
                    }

                    return true;
                }

            case Keys.PageUp:
            case Keys.PageDown:
                {
                    if (!valueChanged)
                    {
                        return false;
                    }

                    return true;
                }

            case Keys.Delete:
                {
                    if (SelectionLength <= 0 && SelectionStart >= Text.Length)
                    {
                        return false;
                    }

                    return true;
                }
        }

        return !dataGridViewWantsInputKey;
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
        if (selectAll)
        {
            SelectAll();
        }
        else
        {
            // Without select-all, the caret is placed after the last character.
            SelectionStart = Text.Length;
        }
    }

    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
        Font = dataGridViewCellStyle.Font;
        ForeColor = dataGridViewCellStyle.ForeColor;
        BackColor = dataGridViewCellStyle.BackColor;
        // A style alignment outside the nine named values, such as NotSet, makes
        // TranslateAlignment throw ArgumentException.
        TextAlign = TranslateAlignment(dataGridViewCellStyle.Alignment);
    }

    public bool EditingControlValueChanged
    {
        get => valueChanged;
        set => valueChanged = value;
    }

    protected virtual void NotifyDataGridViewOfValueChange()
    {
        valueChanged = true;

        // Outside a grid only the flag is set.
        dataGridView?.NotifyCurrentCellDirty(true);
    }
    #endregion

    #region Mine

    private static HorizontalAlignment TranslateAlignment(DataGridViewContentAlignment align)
    {
        switch (align)
        {
            case DataGridViewContentAlignment.TopLeft:
            case DataGridViewContentAlignment.MiddleLeft:
            case DataGridViewContentAlignment.BottomLeft:
                return HorizontalAlignment.Left;

            case DataGridViewContentAlignment.TopCenter:
            case DataGridViewContentAlignment.MiddleCenter:
            case DataGridViewContentAlignment.BottomCenter:
                return HorizontalAlignment.Center;

            case DataGridViewContentAlignment.TopRight:
            case DataGridViewContentAlignment.MiddleRight:
            case DataGridViewContentAlignment.BottomRight:
                return HorizontalAlignment.Right;

            default:
                throw new ArgumentException("Error: Invalid Content Alignment!");
        }
    }

    private void ClearError()
    {
        errorToolTip.ShowAlways = false;
        errorToolTip.Active = false;
        // Releases any capture that a failed ForceValidation took.
        Capture = false;
        HasError = false;
        // Inside a grid the cell style owns the background.
        if (dataGridView == null)
            BackColor = System.Drawing.Color.White;
    }
    #endregion
}
