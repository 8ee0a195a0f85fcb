namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// Chooses the origin used for circular free-surface meshing around the hull.
    /// </summary>
    public enum CircleCenter
    {
        /// <summary>
        /// the center is the origin (0, 0, 0)
        /// </summary>
        AtZero = 0,

        /// <summary>
        /// the center is the location of the structure center
        /// </summary>
        CenterOfStructure = 1,
    }
}
