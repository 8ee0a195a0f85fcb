using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// A structured grid of Rows x Columns nodes; row 0 is the first edge.
    /// </summary>
    public abstract class MeshPatchBase
    {
        public virtual int Rows { get; set; }
        public virtual int Columns { get; set; }
        /// <summary>
        /// Around the patch: [0, 0], [0, last], [last, last], [last, 0].
        /// </summary>
        public virtual Point3D[] CornerPoints => new[] { this[0, 0], this[0, Columns - 1], this[Rows - 1, Columns - 1], this[Rows - 1, 0] };
        public virtual bool IsEditable => true;
        public int MpNumber { get; set; }
        public abstract Point3D this[int row, int column] { get; set; }

        /// <summary>
        /// Fresh lists of the four edges: [0] row 0, [1] column 0, [2] last row, [3] last column.
        /// </summary>
        public virtual List<Point3D>[] GetBoundaryElements()
        {
            var edges = new[] { new List<Point3D>(), new List<Point3D>(), new List<Point3D>(), new List<Point3D>() };
            for (int c = 0; c < Columns; c++)
            {
                edges[0].Add(this[0, c]);
                edges[2].Add(this[Rows - 1, c]);
            }
            for (int r = 0; r < Rows; r++)
            {
                edges[1].Add(this[r, 0]);
                edges[3].Add(this[r, Columns - 1]);
            }
            return edges;
        }

        /// <summary>
        /// The boundary nodes once round: row 0, the last column, the last row back, column 0 back.
        /// </summary>
        public List<Point3D> BoundaryRing()
        {
            var edges = GetBoundaryElements();
            return edges[0].Concat(edges[3].Skip(1)).Concat(Enumerable.Reverse(edges[2]).Skip(1)).Concat(Enumerable.Reverse(edges[1]).Skip(1).Take(Rows - 2)).ToList();
        }
    }
}
