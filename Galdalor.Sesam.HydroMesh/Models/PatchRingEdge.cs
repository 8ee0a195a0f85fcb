/*
 * Builds the boundary edges of a ring of patches around a scaled waterline: straight edges that
 * run from a waterline end out to a point on an outer arc, and circular edges along that arc. The
 * arc is generated once, as a semicircle for symmetric waterlines and a full circle otherwise, and
 * callers address its points by index. A straight edge has two parts: a constant zone of equal
 * steps along x, then a growing zone whose step ratio is solved so that the steps end on the arc
 * point. The helper supplies the scale, the panel counts and the step length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalor.Sesam.HydroMesh.Geometries;
using Point3D = Galdalor.Sesam.HydroMesh.Geometries.Point3D;

namespace Galdalor.Sesam.HydroMesh.Models;

public class PatchRingEdge : IPatchRingEdge
{
    private readonly IWaterlines waterlines;
    private readonly IPatchRingEdgeHelper patchRingEdgeHelper;
    private readonly double fieldRadius;
    public Scale Scale => patchRingEdgeHelper.Scale;
    
    private Polyline? arc;

    /// <summary>
    /// Built on first access and cached, so later changes to the waterlines do not reshape the arc.
    /// </summary>
    private Polyline Arc => arc ?? (arc = GenerateArcPoints());
    
    private Polyline GenerateArcPoints()
    {
        return waterlines.IsSymmetry
            ? GeometryExtension.CreateSemiCircle(waterlines.TotalPanelCountOnArc, fieldRadius)
            : GeometryExtension.CreateCircle(waterlines.TotalPanelCountOnArc, fieldRadius);
    }
    public PatchRingEdge(IWaterlines waterlines, IPatchRingEdgeHelper patchRingEdgeHelper, double fieldRadius = 10)
    {
        this.waterlines = waterlines;
        this.patchRingEdgeHelper = patchRingEdgeHelper;
        this.fieldRadius = fieldRadius;
    }

    public Polyline GetForwardEdge(IWaterline waterline)
    {
        var pointsOnWaterline = (waterline.PolylineForMeshing as Polyline)!.ScalePolyline(Scale, true);
        // When the first two waterline points coincide, the first constant-zone step is half
        // length.
        var halveFirstStep = pointsOnWaterline[0].IsNear(pointsOnWaterline[1]);
        return GetStraightEdge(pointsOnWaterline[0], waterline.ArcStartIndex, halveFirstStep);
    }
    public Polyline GetAftEdge(IWaterline waterline)
    {
        var pointsOnWaterline = (waterline.PolylineForMeshing as Polyline)!.ScalePolyline(Scale, true);
        // The aft end follows the same rule, using the last two points.
        var halveFirstStep = pointsOnWaterline[^1].IsNear(pointsOnWaterline[^2]);
        return GetStraightEdge(pointsOnWaterline[^1], waterline.ArcEndIndex, halveFirstStep);
    }
    public Polyline GetStraightEdge(Point3D startPoint, int endIndex, bool halveFirstStep = false)
    {
        var endPoint = Arc[endIndex];
        // The x position of the arc point relative to the start decides only the sign of the
        // constant-zone steps.
        var isForward = endPoint.X > startPoint.X;
        var points = new List<Point3D>();
        points.AddRange(GenerateConstantZone(startPoint, halveFirstStep, isForward).Points);
        // The growing zone starts from the last constant-zone point without adding it again, so no
        // point is duplicated.
        points.AddRange(GenerateVariableZone(points.Last(), endPoint).Points);
        return new Polyline(points);
    }
    private Polyline GenerateConstantZone(Point3D start, bool halveFirstStep, bool isForward)
    {
        var polyline = new Polyline();
        polyline.Add(new Point3D(start.AsGeometryPoint3d()));
        var gridSize = patchRingEdgeHelper.ConstantSizeZoneGridLength * (isForward ? 1 : -1);
        for (var i = 0; i < patchRingEdgeHelper.ConstantZonePanelCount; i++)
        {
            var prev = polyline[^1];
            // y is carried over unchanged, so the constant zone runs parallel to the x axis.
            polyline.Add(new Point3D(prev.X + gridSize * (i == 0 & halveFirstStep ? 0.5 : 1), prev.Y));
        }

        return polyline;
    }

    private Polyline GenerateVariableZone(Point3D start, Point3D end)
    {
        var polyline = new Polyline();
        var coveredDistance = 0.0;
        var xComponent = end.X - start.X;
        var yComponent = end.Y - start.Y;
        var startEndDistance = start.DistanceTo(end);
        // The ratio is chosen so that GrowingZonePanelCount steps add up to the gap length within
        // 0.001.
        var growthRatio = RefineGrowthRatio(startEndDistance, 0.001);
        // Only the intermediate points are placed here, each at its covered fraction of the
        // straight line; the end point is appended exactly afterwards, so an unmet tolerance
        // cannot leave a gap.
        for (var i = 0; i < patchRingEdgeHelper.GrowingZonePanelCount - 1; i++)
        {
            coveredDistance += patchRingEdgeHelper.ConstantSizeZoneGridLength * Math.Pow(growthRatio, i + 1);
            var growingZoneGridRate = coveredDistance / startEndDistance;
            var currentX = start.X + growingZoneGridRate * xComponent;
            var currentY = start.Y + growingZoneGridRate * yComponent;
            // Coordinates within MATH_EPSILON_H of zero are snapped to exactly zero.
            if (Math.Abs(currentY) < Constants.MATH_EPSILON_H)
                currentY = 0;

            if (Math.Abs(currentX) < Constants.MATH_EPSILON_H)
                currentX = 0;

            polyline.Add(new Point3D(currentX, currentY, 0));
        }
        polyline.Add(new Point3D(end.AsGeometryPoint3d()));
        return polyline; 
    }
    /// <summary>
    /// Bisection on [0.6, 1.6]; the length error rises with the ratio, so an overshoot lowers the upper bound.
    /// Stops after 100 halvings even if the tolerance is not met; a target outside the reachable
    /// range ends near a limit.
    /// </summary>
    private double RefineGrowthRatio(double target, double tolerance)
    {
        var lowerLimit = 0.6;
        var upperLimit = 1.6;
        var growthRatio = (lowerLimit + upperLimit) / 2;
        var remainingDistance = GrowingZoneLengthError(growthRatio, target);
        var count = 0;
        while (Math.Abs(remainingDistance) > tolerance && count < 100)
        {
            count++;

            if (remainingDistance > 0)
                upperLimit = growthRatio;
            else
                lowerLimit = growthRatio;
            
            growthRatio = (lowerLimit + upperLimit) / 2;
            remainingDistance = GrowingZoneLengthError(growthRatio, target);
        }

        return growthRatio;
    }

    private double GrowingZoneLengthError(double growthRatio, double target)
    {
        var totalLength = 0.0;
        // Sums the grid length times the ratio raised to powers 1 through n; for example, length
        // 1, ratio 1.1 and three panels give 1.1 + 1.21 + 1.331 = 3.641.
        for (var i = 0; i < patchRingEdgeHelper.GrowingZonePanelCount; i++)
        {
            totalLength += patchRingEdgeHelper.ConstantSizeZoneGridLength * Math.Pow(growthRatio, i + 1);
        }

        return totalLength - target;
    }

    public Polyline GetCircularEdge(int startIndex, int endIndex)
    {
        var polyline = new Polyline();
        // Inclusive count that wraps past the last arc point: with 10 points, start 8 and end 2
        // give 2 + 10 - 8 + 1 = 5 points, at indices 8, 9, 0, 1, 2; equal indices give a full loop
        // that ends on the start.
        var count = endIndex > startIndex ? endIndex - startIndex + 1 : endIndex + Arc.Count - startIndex + 1;
        for (var i = 0; i < count; i++)
        {
            var index = (startIndex + i) % Arc.Count;
            polyline.Add(new Point3D(Arc[index].AsGeometryPoint3d()));
        }
        return polyline;
    }
}
