using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Solvers;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public class MeshingSolverWrapper : IMeshingSolverWrapper
    {
        /// <summary>
        /// Returns null instead of throwing when the edges are missing or inconsistent.
        /// </summary>
        public SurfaceMeshPatch CreateMesh(List<IPolyline> edges, double radialA = 100, double circumferentialA = 0)
        {
            // make sure there are four edges, each edge has at least 2 points, and the two opposing edges has the same no of points:
            if (edges == null) { return null; }
            // Only the first four edges are read; any further edges are ignored.
            if (edges.Count < 4) { return null; }
            if (edges[0].Count < 2 || edges[1].Count < 2 || edges[0].Count != edges[2].Count || edges[1].Count != edges[3].Count) { return null; }

            // configure mesh. The mesh is created along the column direction (u = 0 along edges[0], 1 along edges[2], v = 0 along edges[1], and 1 along edges[3]):
            var mesh = new SurfaceMeshPatch(1.0) {
                StretchMethod = StretchMethod.UseEdgeCurve,
                Rows = edges[1].Count,
                Columns = edges[0].Count,
                RadialA = radialA,
                RadialC = 0.2,
                CircumferentialA = circumferentialA,
                CircumferentialC = 0.2
            };

            // create the mesh data, based on the edge geometry:
            for (int c = 0; c < mesh.Columns; c++) {
                mesh[0, c] = edges[0][c];
                // edges[2] is indexed by the same column c as edges[0], so both must run in the
                // same direction.
                mesh[mesh.Rows - 1, c] = edges[2][c];
            }
            // This loop runs after the row loop, so each corner point ends up taken from edges[1]
            // or edges[3], replacing the value written from edges[0] or edges[2].
            for (int r = 0; r < mesh.Rows; r++) {
                mesh[r, 0] = edges[1][r];
                mesh[r, mesh.Columns - 1] = edges[3][r];
            }

            // compute mesh:
            MeshingSolver.CreateMesh(mesh);
            return mesh;
        }
    }
}
