// Stands in for the maker's GALDALOR.Sesam.Commons library, which cannot be had: only the members HydroMesh calls.
using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public enum ElementType
    {
        TRIA3, TRIA3_CL, TQUAD8, TQUAD4, QUAD4, TRIA6, TRIA6_SH, TRIA3UST, TRIA3_AX, QUAD4_AX, TQUAD4UHEX, TQUAD4LST, TRIA6_CL, TQUAD8LST
    }

    /// <summary>
    /// A shell element: its type and its nodes' indices.
    /// </summary>
    public class Plate
    {
        public ElementType ElementType { get; set; }
        public List<int> NodeIndices { get; set; } = new List<int>();

        public int GetNumberOfNodes()
        {
            return NodeIndices.Count;
        }
    }
}
