/*
 * Validation outcome kinds: none, unknown, bad format or out of range.
 */
namespace HydroMeshSetup;

public enum ErrorType
{
    None,

    Unknown,

    IncorrectFormat,

    IncorrectRange
}
