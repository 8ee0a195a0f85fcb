namespace Galdalor.Sesam.HydroMesh.Geometries
{
    /// <summary>
    /// Whether a polyline's points describe straight segments or an arc.
    /// </summary>
    public enum PolylineShape
    {
        Line = 0,
        Arc = 1,
    }

    /// <summary>
    /// Role a polyline plays in meshing; None is the zero default for an unassigned line.
    /// </summary>
    public enum PolylineType
    {
        None = 0,
        Waterline = 1,
        PatchSplittingCurve = 2,
        BoundaryCondition = 3,
        PassiveBoundaryCondition = 4,
    }

    public enum PolygonType
    {
        FluidDomain = 0,
        PatchOutline = 1,
    }

    /// <summary>
    /// Kind of edge bounding a mesh patch, matching the waterline and splitting polyline roles.
    /// </summary>
    public enum EdgeType
    {
        WaterlineEdge = 0,
        PatchSplittingEdge = 1,
        FluidDomainSplittingEdge = 2,
    }
}
