/*
 * Builds surface mesh patches by walking the waterlines in index order and picking which edge set
 * to mesh for each one. Port waterlines give an outer patch only when first in their chain, plus a
 * wake patch when they carry a wake sheet. Other waterlines give an outer patch at the chain's end
 * in a non-symmetric set, otherwise a rectangular one.
 */
using System.Collections.Generic;
using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models;

public class SurfacePatchMeshFinder
{
    private readonly IWaterlines waterlines;

    private readonly IPatchEdgesFinder patchEdgesFinder;
    private readonly IMeshingSolverWrapper meshingSolverWrapper;

    /// <summary>
    /// Read from the edges finder on each use, so patches are scaled by whatever scale it holds
    /// then.
    /// </summary>
    private Scale Scale => patchEdgesFinder.Scale;

    public SurfacePatchMeshFinder(IWaterlines waterlines, IPatchEdgesFinder patchEdgesFinder,
        IMeshingSolverWrapper meshingSolverWrapper)
    {
        this.waterlines = waterlines;
        this.patchEdgesFinder = patchEdgesFinder;
        this.meshingSolverWrapper = meshingSolverWrapper;
    }

    public List<SurfaceMeshPatch> FindMeshPatches()
    {
        var patches = new List<SurfaceMeshPatch>();

        for (var i = 0; i < waterlines.Count; i++)
        {
            var waterline = waterlines[i];

            // A port waterline with a previous waterline and no wake sheet adds no patch.
            if (waterline.Orientation == WaterlineOrientation.Port) 
            {
                if (waterline.PreviousWaterline == null)
                {
                    var edges = patchEdgesFinder.FindOuterMeshEdges(waterline, true);
                    UpdatePatches(patches, edges);
                }

                if (waterline.HasWakeSheet)
                {
                    var wakeEdges = patchEdgesFinder.FindWakeMeshEdges(waterline);
                    UpdatePatches(patches, wakeEdges);
                }
                
                continue;
            }

            if (waterline.NextWaterline == null && !waterlines.IsSymmetry)
            {
                var edges = patchEdgesFinder.FindOuterMeshEdges(waterline, false);
                UpdatePatches(patches, edges);
                continue;
            }

            var rectEdges = patchEdgesFinder.FindRectangularMeshEdges(waterline);
            // Rectangular patches use radialA 0 instead of the default 100.
            UpdatePatches(patches, rectEdges, radialA: 0);
        }
        
        return patches;
    }

    private void UpdatePatches(List<SurfaceMeshPatch> patches,
        List<IPolyline> edges, 
        double radialA = 100, double circumferentialA = 0)
    {
        var patch = meshingSolverWrapper.CreateMesh(edges, radialA, circumferentialA);
        // A null mesh is dropped, so there can be fewer patches than edge sets.
        if (patch == null) return;
        patch.ScaleMeshPatch(Scale, false);
        patches.Add(patch);
    }
}
