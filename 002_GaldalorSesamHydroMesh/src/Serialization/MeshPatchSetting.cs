using Galdalor.Sesam.HydroMesh.Models;

namespace Galdalor.Sesam.HydroMesh.Serialization
{
    /// <summary>
    /// A saved patch; the subclasses say how it is meshed.
    /// </summary>
    public class MeshPatchSetting
    {
    }

    public class SurfaceMeshPatchSetting : MeshPatchSetting
    {
        public MeshingAlgorithmOptions Algorithm { get; set; }
        public PatchBoundaryCondition[] BoundaryConditions { get; set; }
        public int Rows { get; set; }
        public int Columns { get; set; }
        public double RadialA { get; set; }
        public double RadialC { get; set; }
        public double CircumferentialA { get; set; }
        public double CircumferentialC { get; set; }
        public StretchMethod StretchMethod { get; set; }
    }

    public class MergedSurfaceMeshPatchSetting : MeshPatchSetting
    {
    }
}
