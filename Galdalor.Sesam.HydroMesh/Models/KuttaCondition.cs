/*
 * Builds Kutta condition records that tie each wake panel on a wake sheet's hull-side edge to
 * nodes on the hull station it meets, and formats each record as one fixed-width text line through
 * String. CreateKuttaConditions walks every wake patch, takes boundary 0 as its hull-side edge,
 * and finds the hull patches whose station touches the last and the first point of that edge. For
 * each panel midpoint Y on the edge, it picks one of those patches and finds the station panels at
 * or just above that Y. Global indices come from adding the node counts of all earlier patches to
 * the local station positions. All helpers are static and share no state.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public class KuttaCondition
    {
        public int WakePanelIndex { get; set; }
        public int HullPatchIndex { get; set; }
        public int Node1Index { get; set; }
        public int Node2Index { get; set; }

        public int TotalEdgeNumber { get; } = 4;
        public int Node1EdgeIndex { get; set; } = 1;
        public int Node2EdgeIndex { get; set; } = 1;

        /// <summary>
        /// The columns are 10, 6, 5, 10, 10, 5 and 5 characters wide, so a line is 51 characters
        /// long. PadLeft does not cut a longer value, so a number wider than its column shifts
        /// every column after it.
        /// </summary>
        public string String =>
            WakePanelIndex.ToString().PadLeft(10) +
            HullPatchIndex.ToString().PadLeft(6) +
            TotalEdgeNumber.ToString().PadLeft(5) +
            Node1Index.ToString().PadLeft(10) +
            Node2Index.ToString().PadLeft(10) +
            Node1EdgeIndex.ToString().PadLeft(5) +
            Node2EdgeIndex.ToString().PadLeft(5);


        // Stuff for connecting the two panel sheets //

        public static List<KuttaCondition> CreateKuttaConditions(SurfaceMeshModel surfaceMeshModel, HullMeshModel hullMeshModel)
        {
            var kuttaConditions = new List<KuttaCondition>();
            var panels = surfaceMeshModel.RealizedPatches;
            var allHullPatches = hullMeshModel.GetWetPatchEnumerable().ToList();
            // Sum of Rows times Columns over every surface patch. It offsets hull node numbers so
            // they follow all surface nodes.
            var panelCountsOfAllSurfacePanels = panels.Sum(x => x.Rows * x.Columns);
            foreach (var wakePatch in surfaceMeshModel.WakePatches)
            {
                // get the wake sheet bow edge points
                var wakeEdgePoints = GetWakeSheetEdgeConnectedToHull(wakePatch);

                // find the hull patches connected to the trailing edge of the wake sheet
                var aftHullPatchConnectedToWake = FindHullPatchConnectedToWake(allHullPatches, wakeEdgePoints.Last());
                var foreHullPatchConnectedToWake = FindHullPatchConnectedToWake(allHullPatches, wakeEdgePoints.First());

                // The nodes must be the global node number, hence the offset
                var panelCountsOfWake = PanelCountsBeforePatch(panels, wakePatch);
                var panelMiddleYs = GetPanelMiddleYOnEdge(wakeEdgePoints);
                foreach (var panelMiddleY in panelMiddleYs)
                {
                    // get data for hull panel from hull patch
                    var onPortSide = GetHullPatchStationConnectedToWake(aftHullPatchConnectedToWake).Min(x => x.Y) <= panelMiddleY ||
                                     foreHullPatchConnectedToWake == null;
                    var hullPatchConnectedToWake = onPortSide
                        ? aftHullPatchConnectedToWake
                        : foreHullPatchConnectedToWake;

                    // HullPatchIndex is the patch's position among the wet hull patches, counted
                    // after all surface patches and starting at 1. With 3 surface patches, the
                    // first hull patch gets 4.
                    var kuttaCond = new KuttaCondition
                    {
                        WakePanelIndex = panelCountsOfWake + panelMiddleYs.IndexOf(panelMiddleY) + 2, // add 2, since it is a global node index and the numbering starts at 1
                        Node1Index = panelCountsOfAllSurfacePanels + PanelCountsBeforePatch(allHullPatches, hullPatchConnectedToWake),
                        HullPatchIndex = allHullPatches.IndexOf(hullPatchConnectedToWake) + panels.Count + 1
                    };
                    // Node2 starts from the same patch offset as Node1; each then adds its own
                    // local position.
                    kuttaCond.Node2Index = kuttaCond.Node1Index;
                    var localNodeIndices = GetLocalPanelNumberOnHull(hullPatchConnectedToWake, onPortSide, panelMiddleY);

                    kuttaCond.Node1Index += localNodeIndices.Node1Index;
                    kuttaCond.Node2Index += localNodeIndices.Node2Index;

                    kuttaCond.Node1EdgeIndex = localNodeIndices.Node1EdgeIndex;
                    kuttaCond.Node2EdgeIndex = localNodeIndices.Node2EdgeIndex;

                    kuttaConditions.Add(kuttaCond);
                }
            }

            return kuttaConditions;
        }

        private static KuttaCondition GetLocalPanelNumberOnHull(MeshPatchBase patch, bool onPortSide, double panelMiddleY)
        {
            var panelMiddleYOnStation = GetPanelMiddleYOnEdge(GetHullPatchStationConnectedToWake(patch));
            // On port the midpoints are reversed, so they run in the order opposite to the
            // returned station.
            if (onPortSide)
                panelMiddleYOnStation.Reverse();

            var index = FindIndexAtOrBelow(panelMiddleYOnStation, panelMiddleY, out var index2);

            if (onPortSide == false)
            {
                // FindIndexAtOrBelow ran on the station as returned (keel first), so the positions are
                // mirrored to count from the waterline down, as on port.
                index = panelMiddleYOnStation.Count - 1 - index;
                index2 = panelMiddleYOnStation.Count - 1 - index2;
            }

            return new KuttaCondition
            {
                Node1EdgeIndex = onPortSide ? 1 : 3,
                Node2EdgeIndex = onPortSide ? 1 : 3,
                Node1Index = GetPanelNumberForKuttaConnectivity(patch, index),
                Node2Index = GetPanelNumberForKuttaConnectivity(patch, index2),
            };
        }

        private static int GetPanelNumberForKuttaConnectivity(MeshPatchBase patch, int index)
        {
            // The station node at the upper end of panel index, counted from the waterline down:
            // on the last row of a forward-first patch, else on row 0. 3 x 4 nodes, index 0 give 12.
            if (IsForwardFirst(patch))
                return patch.Rows * patch.Columns - index;
            return patch.Columns - index;

        }

        /// <summary>
        /// The patch counts as forward-first when the X values on boundary 0 sum to at least those
        /// on boundary 2. This choice decides whether boundary 2 or boundary 0 is taken as the
        /// station.
        /// </summary>
        private static bool IsForwardFirst(MeshPatchBase patch)
        {
            var bndryEls = patch.GetBoundaryElements();
            return bndryEls[0].Sum(x => x.X) >= bndryEls[2].Sum(x => x.X);
        }

        /// <summary>
        /// Returns the index of the first value at or below point, and sets index2 to the index
        /// just before it. For [3, 2, 1] and point 2.5, index is 1 and index2 is 0. A point above
        /// the maximum gives 0 for both, and a point at or below the minimum gives the last index
        /// for both.
        /// </summary>
        private static int FindIndexAtOrBelow(List<double> points, double point, out int index2)
        {
            var index = 0;
            if (point > points.Max())
            {
                index = 0;
                index2 = 0;
                return index;
            }

            else if (point <= points.Min())
            {
                index = points.Count - 1;
                index2 = points.Count - 1;
                return index;
            }
            
            var first = points.First(x => x <= point);
            index = points.IndexOf(first);
            index2 = index - 1;
            return index;
        }

        private static int PanelCountsBeforePatch(IList<MeshPatchBase> patches, MeshPatchBase patch)
        {
            // A patch that is not in the list, including null, gets an offset of 0.
            if (patches.Contains(patch)==false)
                return 0;
            
            var index = patches.IndexOf(patch);

            var ret = 0;
            for (var i = 0; i < index; i++)
            {
                // A patch of 2 rows and 3 columns has 6 nodes.
                ret += patches[i].Rows * patches[i].Columns;
            }

            return ret;
        }

        private static MeshPatchBase FindHullPatchConnectedToWake(IList<MeshPatchBase> hullPatches, Point3D point)
        {
            // When no patch has a station point within MATH_EPSILON_H of the given point, First
            // throws. The catch turns this into null, which the caller reads as no patch on that
            // side.
            try
            {
                return hullPatches
                    .First(x => x.GetBoundaryElements()[IsForwardFirst(x) ? 2 : 0]
                        .Any(y => y.DistanceTo(point) <= Constants.MATH_EPSILON_H));
            }
            catch
            {
                return null;
            }
        }

        private static List<Point3D> GetHullPatchStationConnectedToWake(MeshPatchBase hullPatch)
        {
            return hullPatch.GetBoundaryElements()[IsForwardFirst(hullPatch) ? 2 : 0];
        }

        private static List<Point3D> GetWakeSheetEdgeConnectedToHull(SurfaceMeshPatch surfaceMeshPatch)
        {
            // Boundary 0 of the wake patch is taken as the edge that meets the hull.
            return surfaceMeshPatch.GetBoundaryElements()[0];
        }

        /// <summary>
        /// Gives the mean Y of each pair of neighbouring points, so n points yield n - 1 values. Y
        /// values 0, 2 and 6 give 1 and 4. Zero or one point gives an empty list.
        /// </summary>
        private static List<double> GetPanelMiddleYOnEdge(List<Point3D> points)
        {
            var result = new List<double>();
            for (var i = 0; i < points.Count - 1; i++)
            {
                result.Add(0.5 * points[i].Y + 0.5 * points[i+1].Y);
            }

            return result;
        }
    }
}
