using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// Two patches that share a whole edge, meshed as one grid; the parts come back on unmerge.
    /// It is not edited itself.
    /// </summary>
    public class MergedSurfaceMeshPatch : SurfaceMeshPatch
    {
        internal MergedSurfaceMeshPatch(Point3D[,] nodes, SurfaceMeshPatch first, SurfaceMeshPatch second) : base(1.0)
        {
            Parts = new List<SurfaceMeshPatch> { first, second };
            Rows = nodes.GetLength(0);
            Columns = nodes.GetLength(1);
            for (int r = 0; r < Rows; r++)
                for (int c = 0; c < Columns; c++)
                    this[r, c] = nodes[r, c];
        }

        public IList<SurfaceMeshPatch> Parts { get; }

        public override bool IsEditable => false;
    }
}
