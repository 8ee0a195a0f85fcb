/*
 * Turns grids of quad patches into a flat connectivity list of four 1-based node numbers per cell,
 * with each cell's fourth number stored negated. ConnectMatrix chooses the mirrored passes,
 * CreateConnectivityMatrixForPatches walks the patches in order and advances a shared node offset
 * by rows × columns after each, and CreateConnectivityMatrix emits the cells of one grid row by
 * row. The numbering therefore assumes every patch contributes exactly rows × columns nodes, in
 * the same patch order for each pass.
 */
using Galdalor.Sesam.HydroMesh.Models;
using System.Collections;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Utils
{
    public static class ConnectivityMatrixHelper
    {
        /// <summary>
        /// Builds one flat list of 4 entries per quad cell for all patches, once per mirrored copy:
        /// original, then XZ mirror, then for double symmetry two more copies. nodeOffset carries the
        /// running node offset across all copies.
        /// </summary>
        public static List<int> ConnectMatrix(Symmetry symmetry, IEnumerable patches)
        {
            var iconn = new List<int>();
            var nodeOffset = 0;
            CreateConnectivityMatrixForPatches(patches, iconn, ref nodeOffset, Symmetry.None);
            if (symmetry.IsXZsymmetric())
                CreateConnectivityMatrixForPatches(patches, iconn, ref nodeOffset, Symmetry.XZSymmetricOnly);
            if (symmetry == Symmetry.DoubleSymmetric)
            {
                CreateConnectivityMatrixForPatches(patches, iconn, ref nodeOffset, Symmetry.DoubleSymmetric);
                CreateConnectivityMatrixForPatches(patches, iconn, ref nodeOffset, Symmetry.YZSymmetricOnly);
            }
            return iconn;
        }

        /// <summary>
        /// Casts each item to MeshPatchBase, so an item of any other type throws
        /// InvalidCastException; a patch with a single row or column emits no cells but still
        /// advances the offset.
        /// </summary>
        static void CreateConnectivityMatrixForPatches(IEnumerable patches, List<int> iconn, ref int nodeOffset, Symmetry symmetry)
        {
            foreach (MeshPatchBase patch in patches)
            {
                var rows = patch.Rows;
                var columns = patch.Columns;
                CreateConnectivityMatrix(rows, columns, iconn, nodeOffset, symmetry);
                nodeOffset = nodeOffset + rows * columns;
            }
        }

        public static void CreateConnectivityMatrix(int rows, int columns, List<int> iconn, int startValue, Symmetry symmetry)
        {
            // Emits (rows-1) × (columns-1) cells; the first cell of each row is computed from the
            // row index, and every later cell is derived from the four entries of the cell before
            // it.
            for (int i = 0; i < rows - 1; i++)
            {
                for (int j = 0; j < columns - 1; j++)
                {
                    if (j == 0)
                    {
                        if (symmetry == Symmetry.None)
                        {
                            // For rows=2, columns=3, startValue=0 this gives cell (2, 1, 4, -5);
                            // the next cell in the row is (3, 2, 5, -6).
                            iconn.Add(i * columns + 2 + startValue);
                            iconn.Add(iconn[iconn.Count - 1] - 1);
                            iconn.Add(iconn[iconn.Count - 1] + columns);
                            iconn.Add(-(iconn[iconn.Count - 3] + columns));
                        }
                        else if (symmetry == Symmetry.XZSymmetricOnly)
                        {
                            // The same grid gives (5, 4, 1, -2) then (6, 5, 2, -3), starting on
                            // row i+1 and stepping back to row i.
                            iconn.Add((i + 1) * columns + 2 + startValue);
                            iconn.Add(iconn[iconn.Count - 1] - 1);
                            iconn.Add(iconn[iconn.Count - 1] - columns);
                            iconn.Add(-(iconn[iconn.Count - 3] - columns));
                        }
                        else if (symmetry == Symmetry.DoubleSymmetric)
                        {
                            // The same grid gives (4, 5, 2, -1) then (5, 6, 3, -2).
                            iconn.Add(startValue + (i + 1) * columns + 1);
                            iconn.Add(iconn[iconn.Count - 1] + 1);
                            iconn.Add(iconn[iconn.Count - 1] - columns);
                            iconn.Add(-(iconn[iconn.Count - 1] - 1));
                        }
                        else if (symmetry == Symmetry.YZSymmetricOnly)
                        {
                            // The same grid gives (1, 2, 5, -4) then (2, 3, 6, -5).
                            iconn.Add(i * columns + 1 + startValue);
                            iconn.Add(iconn[iconn.Count - 1] + 1);
                            iconn.Add(iconn[iconn.Count - 1] + columns);
                            iconn.Add(-(iconn[iconn.Count - 1] - 1));
                        }
                    }
                    else if (!symmetry.IsYZsymmetric())
                    {
                        // Count-4 is the previous cell's first entry; -iconn[Count-3] reads the
                        // previous cell's negated fourth entry and flips it back to positive.
                        iconn.Add(iconn[iconn.Count - 4] + 1);
                        iconn.Add(iconn[iconn.Count - 1] - 1);
                        iconn.Add(-iconn[iconn.Count - 3]);
                        iconn.Add(-(iconn[iconn.Count - 1] + 1));
                    }
                    else if (symmetry == Symmetry.DoubleSymmetric)
                    {
                        iconn.Add(iconn[iconn.Count - 4] + 1);
                        iconn.Add(iconn[iconn.Count - 1] + 1);
                        iconn.Add(iconn[iconn.Count - 1] - columns);
                        iconn.Add(-(iconn[iconn.Count - 1] - 1));
                    }
                    else
                    {
                        iconn.Add(iconn[iconn.Count - 4] + 1);
                        iconn.Add(iconn[iconn.Count - 1] + 1);
                        iconn.Add(iconn[iconn.Count - 1] + columns);
                        iconn.Add(-(iconn[iconn.Count - 1] - 1));
                    }
                }
            }
        }
    }
}
