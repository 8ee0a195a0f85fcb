/*
 * Carries the value from a commit and whether validation accepted it. Both are set only in the
 * constructor.
 */
using System;

namespace HydroMeshSetup.Controls;

public class ValueCommittedEventArgs : EventArgs
{
    internal ValueCommittedEventArgs(object value, bool isValid)
    {
        Result = value;
        IsValid = isValid;
    }

    public object Result { get; private set; }

    public bool IsValid { get; private set; }
}
