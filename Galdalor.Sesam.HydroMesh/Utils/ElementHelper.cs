/*
 * Decides which plate element types the mesher accepts and pulls out their corner node indices;
 * the picking rule is chosen by element type, and any type without a branch yields an empty list.
 */
using GALDALOR.Sesam.Commons.ElementModel;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Utils
{
    public static class ElementHelper
    {
        /// <summary>
        /// Returns true for fourteen listed types, each of which has a branch in
        /// GetCornerNodeIndices, and false for all others.
        /// </summary>
        public static bool IsSupportedElement(Plate element)
        {
            switch (element.ElementType)
            {
                case ElementType.TRIA3:
                case ElementType.TRIA3_CL:
                case ElementType.TQUAD8:
                case ElementType.TQUAD4:
                case ElementType.QUAD4:
                case ElementType.TRIA6:
                case ElementType.TRIA6_SH:
                case ElementType.TRIA3UST:
                case ElementType.TRIA3_AX:
                case ElementType.QUAD4_AX:
                case ElementType.TQUAD4UHEX:
                case ElementType.TQUAD4LST:
                case ElementType.TRIA6_CL:
                case ElementType.TQUAD8LST:
                    return true;
                default:
                    return false;
            }
        }

        public static List<int> GetCornerNodeIndices(Plate element)
        {
            // These four types return a new list holding all node indices in stored order.
            if (element.ElementType == ElementType.QUAD4 || element.ElementType == ElementType.TRIA6 ||
                element.ElementType == ElementType.TRIA3 || element.ElementType == ElementType.TQUAD4UHEX)
                return new List<int>(element.NodeIndices);

            var indices = new List<int>();

            if (element.ElementType == ElementType.TRIA3_AX || element.ElementType == ElementType.QUAD4_AX)
            {
                // Takes every second node from position 0; with 6 nodes that is positions 0, 2 and
                // 4.
                for (var i = 0; i < element.GetNumberOfNodes(); i += 2)
                    indices.Add(element.NodeIndices[i]);

                return indices;
            }

            if (element.ElementType == ElementType.TRIA6_CL || element.ElementType == ElementType.TRIA3_CL ||
                element.ElementType == ElementType.TRIA6_SH || element.ElementType == ElementType.TRIA3UST)
            {
                // Takes the first three positions whatever the node count.
                for (var i = 0; i < 3; i++)
                    indices.Add(element.NodeIndices[i]);

                return indices;
            }

            if (element.ElementType == ElementType.TQUAD8 || element.ElementType == ElementType.TQUAD8LST)
            {
                // Walks backwards over even positions from count-2; with 8 nodes that yields
                // positions 6, 4, 2, 0.
                for (var i = element.GetNumberOfNodes() - 2; i >= 0; i -= 2)
                    indices.Add(element.NodeIndices[i]);

                return indices;
            }

            if (element.ElementType == ElementType.TQUAD4 || element.ElementType == ElementType.TQUAD4LST)
            {
                // Returns all nodes in reverse order, so 4 nodes give positions 3, 2, 1, 0.
                for (var i = element.GetNumberOfNodes() - 1; i >= 0; i--)
                    indices.Add(element.NodeIndices[i]);

                return indices;
            }

            return new List<int>();
        }
    }
}
