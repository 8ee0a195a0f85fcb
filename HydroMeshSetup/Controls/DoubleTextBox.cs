/*
 * Text box for double values that checks the trimmed text against the validator and an optional
 * Predicate, and holds focus and mouse capture after a commit fails.
 */
using System;
using System.Windows.Forms;

namespace HydroMeshSetup.Controls;

public class DoubleTextBox : NumberTextBox
{
    public Predicate<double> Predicate { get; set; }

    public double CommittedValue { get; protected set; }

    protected override NumberType NumberType => NumberType.Double;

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

    protected override void OnMouseCaptureChanged(System.EventArgs e)
    {
        base.OnMouseCaptureChanged(e);

        // Capture is re-taken after any capture change while an error remains, so the mouse stays
        // held by this box until the text validates.
        Capture = HasError;
    }
}
