namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// Node spacing along one edge of a patch.
    /// </summary>
    public class PatchBoundaryCondition
    {
        public double StretchP { get; set; } = Constants.DEFAULT_STRETCH_P;
        public double StretchGrowthRatio { get; set; } = Constants.DEFAULT_STRETCH_GROWTHRATIO;
        public StretchDirection Direction { get; set; }
    }
}
