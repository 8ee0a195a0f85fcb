/*
 * Two double-entry text boxes. DoubleValueTextBox maps the non-local decimal separator onto the
 * current culture's separator before the base key filter runs, and it validates on every text
 * change rather than only on Enter or focus loss. DoubleTextBoxAllowEscape commits without taking
 * focus or capture, and it leaves an empty box white.
 */
using System.Globalization;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls;

public class DoubleValueTextBox : NumberTextBox
{
    protected override NumberType NumberType => NumberType.Double;

    public double CommittedValue { get; private set; }

    public System.Predicate<double> Predicate {get; set; }

    public override bool IsTextValid()
    {
        var result = ValidationHelper.Validate<double>(Text.Trim());

        return Predicate != null
            ? result.IsValid && Predicate(result.CommittedValue)
            : result.IsValid;
    }

    public override void ForceValidation()
    {
        CommittedValue = OnCommitValue<double>();

        if (!HasError)
        {
            return;
        }

        Focus();
        Capture = true;
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        var decimalSeparatorChar = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];

        // The other separator is ',' when the culture uses '.', and '.' otherwise. So in a ','
        // culture a typed '.' becomes ','.
        var otherSeparatorChar = decimalSeparatorChar == '.' ? ',' : '.';

        // The swapped character then goes through the base key filtering.
        e.KeyChar = e.KeyChar == otherSeparatorChar ? decimalSeparatorChar : e.KeyChar;
        base.OnKeyPress(e);
    }

    protected override void OnTextChanged(System.EventArgs e)
    {
        // Commits before the base handler runs, so each keystroke raises ValueCommitted.
        ForceValidation();

        base.OnTextChanged(e);
    }
}

public class DoubleTextBoxAllowEscape : DoubleTextBox
{
    public override void ForceValidation()
    {
        CommittedValue = OnCommitValue<double>();
    }

    /// <summary>
    /// Hides the base commit. It shows no tooltip, selects nothing and leaves HasError untouched.
    /// It turns the box red only when the text is non-empty and invalid.
    /// </summary>
    protected new T OnCommitValue<T>()
    {
        var result = ValidationHelper.Validate<T>(new ValidationCandidate<T>(Text.Trim(), ErrorMessage, _ => IsTextValid()));

        BackColor = result.IsValid || string.IsNullOrEmpty(Text) ? System.Drawing.Color.White : System.Drawing.Color.Red;

        OnValueCommitted(result.CommittedValue, result.IsValid);

        return result.CommittedValue;
    }
}
