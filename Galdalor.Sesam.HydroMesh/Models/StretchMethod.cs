/*
 * Lists how spacing is set for boundary nodes along a patch edge, and the direction in which that
 * spacing changes.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Utils;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public enum StretchMethod
    {
        StretchFactor   = 0,
        GrowthRatio     = 1,
        UseEdgeCurve    = 2
    }

    public enum StretchDirection
    {
        Shrinking       = 0,
        Growing         = 1,
        ShrinkingFromCenter = 2,
        GrowingFromCenter   = 3,
    }
}
