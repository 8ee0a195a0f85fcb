/*
 * Steps of drawing an elliptical curve, plus a reset state.
 */
namespace HydroMeshSetup;

public enum EllipticalCurveDrawingStatus
{
    StartingPointSpecified,

    EndingPointSpecified,

    PointOnCurveSpecified,

    Reset
}
