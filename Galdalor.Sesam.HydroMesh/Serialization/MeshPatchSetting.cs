using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Serialization
{
    /// <summary>
    /// A saved patch; the subclasses say how it is meshed.
    /// </summary>
    public class MeshPatchSetting
    {
        public int MpNumber { get; set; }
    }

    /// <summary>
    /// A patch on the outline of its region: Corners are the indices of the four patch corners in
    /// Outline, counterclockwise; the meshing parameters give the same nodes again.
    /// </summary>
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
        public List<Point3D> Outline { get; set; }
        public int[] Corners { get; set; }
    }

    /// <summary>
    /// Two adjacent patches meshed as one grid.
    /// </summary>
    public class MergedSurfaceMeshPatchSetting : MeshPatchSetting
    {
        public List<MeshPatchSetting> Patches { get; set; } = new List<MeshPatchSetting>();
    }
}
