/*
 * Declares three roles that share a Scale: a finder that returns outer, wake or rectangular edge
 * lists for a waterline, a ring edge builder for forward, aft, straight and circular edges, and a
 * helper giving panel counts and a grid length.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface IPatchEdgesFinder
    {
        Scale Scale { get; }
        List<IPolyline> FindOuterMeshEdges(IWaterline waterline, bool onPortSide = true);
        List<IPolyline> FindWakeMeshEdges(IWaterline waterline);
        List<IPolyline> FindRectangularMeshEdges(IWaterline waterline);
    }

    public interface IPatchRingEdge
    {
        Scale Scale { get; }
        Polyline GetForwardEdge(IWaterline waterline);
        Polyline GetAftEdge(IWaterline waterline);
        Polyline GetStraightEdge(Point3D startPoint,int endIndex,bool halveFirstStep=false);
        Polyline GetCircularEdge(int startIndex, int endIndex);
    }

    public interface IPatchRingEdgeHelper
    {
        double ConstantSizeZoneGridLength { get; }

        int ConstantZonePanelCount { get; }

        int GrowingZonePanelCount { get; }

        Scale Scale { get; }
    }
}
