/*
 * Active editing tool mode, with explicit values 0 through 4.
 */
namespace HydroMeshSetup;

public enum ToolSelectionMode
{
    SelectPatch = 0x00,

    CreatePatch = 0x01,

    SelectCurve = 0x02,

    DrawLineSplittingCurve = 0x03,

    DrawEllipticalSplittingCurve = 0x04
}
