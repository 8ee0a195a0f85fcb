using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// A structured grid of Rows x Columns nodes; row 0 is the first edge.
    /// </summary>
    public abstract class MeshPatchBase
    {
        public virtual int Rows { get; set; }
        public virtual int Columns { get; set; }
        public virtual Point3D[] CornerPoints => throw new NotImplementedException();
        public virtual bool IsEditable => true;
        public int MpNumber { get; set; }
        public abstract Point3D this[int row, int column] { get; set; }

        /// <summary>
        /// Fresh lists of the four edges: [0] row 0, [1] column 0, [2] last row, [3] last column.
        /// </summary>
        public virtual List<Point3D>[] GetBoundaryElements()
        {
            throw new NotImplementedException();
        }
    }
}
