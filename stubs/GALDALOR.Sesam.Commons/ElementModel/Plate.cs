// Stands in for the maker's GALDALOR.Sesam.Commons library, which cannot be had: only the members HydroMesh calls.
using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public enum ElementType
    {
        TRIA3, TRIA3_CL, TQUAD8, TQUAD4, QUAD4, TRIA6, TRIA6_SH, TRIA3UST, TRIA3_AX, QUAD4_AX, TQUAD4UHEX, TQUAD4LST, TRIA6_CL, TQUAD8LST
    }

    /// <summary>
    /// A shell element: its type and its nodes' indices (the internal node numbers of the file).
    /// </summary>
    public class Plate
    {
        /// <summary>
        /// The FEM element type numbers (GELMNT1 ELTYP) read as shells: 3, 5, 7, 9 (membranes),
        /// 24 to 29, 34, 35 (shells), 43, 44 (axisymmetric, corner and midside nodes alternate).
        /// </summary>
        internal static readonly Dictionary<int, ElementType> FemElementTypes = new Dictionary<int, ElementType>
        {
            { 3, ElementType.TRIA3_CL }, { 5, ElementType.TRIA6_CL }, { 7, ElementType.TQUAD8LST }, { 9, ElementType.TQUAD4 },
            { 24, ElementType.QUAD4 }, { 25, ElementType.TRIA3 }, { 26, ElementType.TRIA6 }, { 27, ElementType.TRIA6_SH },
            { 28, ElementType.TQUAD8 }, { 29, ElementType.TQUAD4UHEX }, { 34, ElementType.TRIA3UST }, { 35, ElementType.TQUAD4LST },
            { 43, ElementType.TRIA3_AX }, { 44, ElementType.QUAD4_AX }
        };

        public ElementType ElementType { get; set; }
        public List<int> NodeIndices { get; set; } = new List<int>();

        public int GetNumberOfNodes()
        {
            return NodeIndices.Count;
        }
    }

    /// <summary>
    /// A pressure load (BQDP) on one element in one load case.
    /// </summary>
    public class PressureLoad
    {
        public int LoadCase { get; set; }
        public int ElementNumber { get; set; }
    }
}
