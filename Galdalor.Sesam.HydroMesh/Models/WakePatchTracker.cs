/*
 * Wraps an edge finder and a meshing solver so that callers can later tell which meshed patches
 * came from wake edges. Every edge query and every mesh request is forwarded unchanged. The lists
 * returned by FindWakeMeshEdges are remembered, and CreateMesh adds its patch to WakePatches only
 * when it is given one of those same list instances. Wake edges must therefore be found through
 * this object before they are meshed, and the returned list must be passed on as it is, without
 * being copied.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// Passes the edge finding and meshing on, and keeps the patches meshed from wake edges.
    /// </summary>
    public class WakePatchTracker : IPatchEdgesFinder, IMeshingSolverWrapper
    {
        private readonly IPatchEdgesFinder patchEdgesFinder;
        private readonly IMeshingSolverWrapper meshingSolverWrapper;
        /// <summary>
        /// Every list returned by FindWakeMeshEdges, kept for the lookup in CreateMesh. Entries are
        /// never removed.
        /// </summary>
        private readonly List<List<IPolyline>> wakeEdges = new List<List<IPolyline>>();

        public WakePatchTracker(IPatchEdgesFinder patchEdgesFinder, IMeshingSolverWrapper meshingSolverWrapper)
        {
            this.patchEdgesFinder = patchEdgesFinder;
            this.meshingSolverWrapper = meshingSolverWrapper;
        }

        /// <summary>
        /// Patches meshed from a remembered wake-edge list, in the order CreateMesh produced them.
        /// A null patch is never added.
        /// </summary>
        public List<SurfaceMeshPatch> WakePatches { get; } = new List<SurfaceMeshPatch>();

        public Scale Scale => patchEdgesFinder.Scale;

        public List<IPolyline> FindOuterMeshEdges(IWaterline waterline, bool onPortSide = true)
        {
            return patchEdgesFinder.FindOuterMeshEdges(waterline, onPortSide);
        }

        public List<IPolyline> FindWakeMeshEdges(IWaterline waterline)
        {
            var edges = patchEdgesFinder.FindWakeMeshEdges(waterline);
            wakeEdges.Add(edges);
            return edges;
        }

        public List<IPolyline> FindRectangularMeshEdges(IWaterline waterline)
        {
            return patchEdgesFinder.FindRectangularMeshEdges(waterline);
        }

        public SurfaceMeshPatch CreateMesh(List<IPolyline> edges, double radialA = 100, double circumferentialA = 0)
        {
            var patch = meshingSolverWrapper.CreateMesh(edges, radialA, circumferentialA);
            // List<T> compares by reference, so a new list holding the same polylines does not
            // count as wake edges.
            if (patch != null && wakeEdges.Contains(edges))
                WakePatches.Add(patch);
            return patch;
        }
    }
}
