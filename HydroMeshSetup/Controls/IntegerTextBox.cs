/*
 * Integer text box. Text is valid when the trimmed text parses as an int and passes the optional
 * Predicate. A failed commit takes focus and mouse capture.
 */
using System;

namespace HydroMeshSetup.Controls;


public class IntegerTextBox : NumberTextBox
{
    public Predicate<int> Predicate { get; set; }

    /// <summary>
    /// Holds the validator's value from the last commit, including a commit that failed.
    /// </summary>
    public int CommittedValue { get; private set; }

    protected override NumberType NumberType => NumberType.Integer;

    public override bool IsTextValid()
    {
        var result = ValidationHelper.Validate<int>(Text.Trim());

        return Predicate != null
            ? result.IsValid && Predicate(result.CommittedValue)
            : result.IsValid;
    }

    public override void ForceValidation()
    {
        CommittedValue = OnCommitValue<int>();

        if (!HasError)
        {
            return;
        }

        Focus();
        Capture = true;
    }
}
