/*
 * Builds, for one waterline, the four polylines that bound a mesh patch, as a list, in three
 * variants: the outer patch, the wake-sheet patch and the rectangular patch. Each method scales
 * the waterline's own polylines and joins them with the forward, aft, circular and straight edges
 * that patchRingEdge returns. The reversals and the order in each list set the direction of the
 * loop. NextWaterline gives the outer bound. When it is null, the code falls back to the middle
 * line (Y = 0) and to arc index TotalPanelCountOnArc.
 */
using System.Collections.Generic;
using Galdalor.Sesam.HydroMesh.Geometries;
using IPolyline = Galdalor.Sesam.HydroMesh.Geometries.IPolyline;
using Point3D = Galdalor.Sesam.HydroMesh.Geometries.Point3D;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public class PatchEdgesFinder : IPatchEdgesFinder
    {
        private readonly IWaterlines waterlines;
        private readonly IPatchRingEdge patchRingEdge;
        /// <summary>
        /// Waterline geometry is scaled with this same Scale, so that it matches the edges that
        /// patchRingEdge produces.
        /// </summary>
        public Scale Scale => patchRingEdge.Scale;

        public PatchEdgesFinder(IWaterlines waterlines, IPatchRingEdge patchRingEdge)
        {
            this.waterlines = waterlines;
            this.patchRingEdge = patchRingEdge;
        }

        public List<IPolyline> FindOuterMeshEdges(IWaterline waterline, bool onPortSide = true)
        {
            var patchEdge = (waterline.PolylineForMeshing as Polyline).ScalePolyline(Scale, true);
            var forwardEdge = patchRingEdge.GetForwardEdge(waterline);
            var aftEdge = patchRingEdge.GetAftEdge(waterline);
            // On the starboard side the arc indices are swapped, so the circular edge is requested
            // in the opposite direction.
            var circleEdge = onPortSide
                ? patchRingEdge.GetCircularEdge(waterline.ArcStartIndex, waterline.ArcEndIndex)
                : patchRingEdge.GetCircularEdge(waterline.ArcEndIndex, waterline.ArcStartIndex);

            // Both sides reverse the circle edge, but only the port side reverses the patch edge,
            // and the two sides list the forward and aft edges in swapped positions.
            if (onPortSide)
            {
                patchEdge.Reverse();
                circleEdge.Reverse();
                return new List<IPolyline>() { patchEdge, aftEdge, circleEdge, forwardEdge };
            }
            else
            {
                circleEdge.Reverse();
                return new List<IPolyline>() { patchEdge, forwardEdge, circleEdge, aftEdge };
            }
        }
        public List<IPolyline> FindWakeMeshEdges(IWaterline waterline)
        {
            var patchEdge = (waterline.WakeSheetEdge as Polyline).ScalePolyline(Scale, true);
            var forwardEdge = CreateWakeSheetEdge(waterline);
            // The outermost waterline has no neighbour, so its aft side is closed along the middle
            // line instead.
            var aftEdge = waterline.NextWaterline == null
                ? CreateWakeSheetEdgeOnMiddleLine(waterline)
                : CreateWakeSheetEdge(waterline.NextWaterline);
            // The circular edge spans from this waterline's arc end to the next waterline's arc
            // end. For example, with 10 and 14 it covers 10..14. For the outermost waterline it
            // runs to TotalPanelCountOnArc.
            var outerArcEndIndex = waterline.NextWaterline?.ArcEndIndex ?? waterlines.TotalPanelCountOnArc;
            var circularEdge = patchRingEdge.GetCircularEdge(waterline.ArcEndIndex, outerArcEndIndex);

            patchEdge.Reverse();
            circularEdge.Reverse();

            return new List<IPolyline>() { patchEdge, aftEdge, circularEdge, forwardEdge };
        }
        private IPolyline CreateWakeSheetEdgeOnMiddleLine(IWaterline waterline)
        {
            // With no aft extension, the edge is only a straight edge from the transom start X,
            // projected to Y = 0.
            if(waterline.AftExtension.Count == 0)
            {
                var point = new Point3D(waterline.TransomStartPoint.X, 0d);
                return patchRingEdge.GetStraightEdge(point.ScalePoint(Scale, true), waterlines.TotalPanelCountOnArc, false);
            }
            var aftExtension = (waterline.AftExtension as Polyline).ScalePolyline(Scale, true);
            var middleLinePoints = new Polyline();
            // Each scaled aft-extension point keeps its X and is dropped onto Y = 0.
            foreach (var item in aftExtension.Points)
            {
                middleLinePoints.Add(new Point3D(item.X, 0d));
            }
            var straightEdge = patchRingEdge.GetStraightEdge(middleLinePoints[middleLinePoints.Count - 1], waterlines.TotalPanelCountOnArc, false);
            return middleLinePoints.Concat(straightEdge, true);
        }
        private IPolyline CreateWakeSheetEdge(IWaterline waterline)
        {
            var aftExtension = (waterline.AftExtension as Polyline).ScalePolyline(Scale, true);
            var aftEdge = patchRingEdge.GetAftEdge(waterline);
            return aftExtension.Concat(aftEdge, true);
        }


        public List<IPolyline> FindRectangularMeshEdges(IWaterline waterline)
        {
            //Scaled in CreateRectangularEdge !!
            var patchEdge = CreateRectangularEdge(waterline, out var forwardEdge, out var aftEdge);
            // For the outermost waterline, the outer edge is this patch edge projected onto the
            // middle line. Otherwise it is the next waterline's rectangular edge.
            var outerEdge = waterline.NextWaterline == null
                ? CreateRectangularEdge(patchEdge, forwardEdge, aftEdge)
                : CreateRectangularEdge(waterline.NextWaterline, out _, out _);
            var outerArcStartIndex = waterline.NextWaterline?.ArcStartIndex ?? 0;
            var outerArcEndIndex = waterline.NextWaterline?.ArcEndIndex ?? waterlines.TotalPanelCountOnArc;
            var innerCircularEdge = patchRingEdge.GetCircularEdge(outerArcStartIndex, waterline.ArcStartIndex);
            var outerCircularEdge = patchRingEdge.GetCircularEdge(waterline.ArcEndIndex, outerArcEndIndex);
            outerCircularEdge.Reverse();

            return new List<IPolyline>() { innerCircularEdge, outerEdge, outerCircularEdge, patchEdge };
        }
        private Polyline CreateRectangularEdge(Polyline patchPolyline, Polyline forwardEdge, Polyline aftEdge)
        {
            var all = new Polyline();
            // The patch polyline comes from the other overload: (F-1) forward points, then P
            // waterline points, then (A-1) aft points. This range picks out only the P waterline
            // points. Example: F=3, P=5, A=2 gives a count of 8 and j = 2..6.
            for (var j = forwardEdge.Count - 1; j < patchPolyline.Count - aftEdge.Count + 1; j++)
            {
                all.Add(new Point3D(patchPolyline[j].X, 0d, 0d));
            }
            // The straight edges run to arc index 0 at the start and to TotalPanelCountOnArc at
            // the end.
            var startEdge = patchRingEdge.GetStraightEdge(all[0], 0, false);
            var endEdge = patchRingEdge.GetStraightEdge(all[all.Count - 1], waterlines.TotalPanelCountOnArc, false);
            // Each point is inserted at index 0, so the start edge ends up prepended in reverse
            // order. Both loops leave out point 0 of their edge.
            for (int i = 1; i < startEdge.Count; i++)
            {
                all.Points.Insert(0, startEdge[i]);
            }
            for (int i = 1; i < endEdge.Count; i++)
            {
                all.Points.Add(endEdge[i]);
            }
            return all;
        }
        /// <summary>
        /// The forward and aft edges are returned through out parameters so that the caller can
        /// pass them to the other overload to strip them off again.
        /// </summary>
        private Polyline CreateRectangularEdge(IWaterline waterline, out Polyline forwardEdge, out Polyline aftEdge)
        {
            var patchPolyline = (waterline.PolylineForMeshing as Polyline).ScalePolyline(Scale, true);
            forwardEdge = patchRingEdge.GetForwardEdge(waterline);
            aftEdge = patchRingEdge.GetAftEdge(waterline);

            var rectangularPatchEdge = new Polyline();
            // The forward edge is added in reverse and without its point 0. For a count of 3, this
            // adds indices 2 and 1. Z is set to 0 for every point.
            for (int i = forwardEdge.Count - 1; i > 0; i--) rectangularPatchEdge.Add(new Point3D(forwardEdge[i].X, forwardEdge[i].Y, 0));
            for (int i = 0; i < patchPolyline.Count; i++) rectangularPatchEdge.Add(new Point3D(patchPolyline[i].X, patchPolyline[i].Y, 0));
            for (int i = 1; i < aftEdge.Count; i++) rectangularPatchEdge.Add(new Point3D(aftEdge[i].X, aftEdge[i].Y, 0));
            return rectangularPatchEdge;
        }
    }
}
