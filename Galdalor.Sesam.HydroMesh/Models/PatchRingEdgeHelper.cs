/*
 * Supplies the scale and panel sizing for patch ring edges: a constant-zone step length and panel
 * count, plus the number of growing panels needed to reach the outer radius. The scale is built on
 * first use from the effective hull x range of the waterlines and then cached.
 */
using System;
using Galdalor.Sesam.HydroMesh.Geometries;

namespace Galdalor.Sesam.HydroMesh.Models;

public class PatchRingEdgeHelper : IPatchRingEdgeHelper
{
    private readonly IDefaultValues defaultValues;
    private readonly IWaterlines waterlines;
    private Scale? scale;

    private int jm1_init => 0;
    private double dis1 => 0.03;
    private double GrowthRatio => 1.05;
    private double ConstantZoneLength => 0.2 * waterlines.ShipLength;
    public double ConstantSizeZoneGridLength
    {
        get
        {
            if (jm1_init != 0)
            {
                return ConstantZoneLength / Scale.ALWL / jm1_init;
            }
            // Because jm1_init is 0, this branch runs: the first waterline's mesh size relative to
            // ALWL, floored at 0.03, times the aspect ratio.
            return waterlines.RadialGridAspectRatio * Math.Max(waterlines[0].MeshSize / Scale.ALWL, dis1);
        }
    }
    public int ConstantZonePanelCount
    {
        get
        {
            if (jm1_init != 0)
            {
                return jm1_init;
            }
            // The zone spans 0.2 ship lengths in scaled units; a ship length equal to ALWL and a
            // step of 0.03 give ceil(6.67) = 7 panels.
            return Convert.ToInt32(Math.Ceiling(ConstantZoneLength / Scale.ALWL / ConstantSizeZoneGridLength));
        }
    }
    public int GrowingZonePanelCount
    {
        get
        {
            // Smallest n for which the steps L·g through L·g^n reach OuterRadius, from the
            // geometric sum; L 0.03, g 1.05 and radius 1 give ln(2.587)/ln(1.05) ≈ 19.5, so 20.
            return
                Convert.ToInt32(
                    Math.Ceiling(Math.Log(1 - defaultValues.OuterRadius * (1 - GrowthRatio) /
                        (ConstantSizeZoneGridLength * GrowthRatio))
                     / Math.Log(GrowthRatio)));
        }
    }
    
    public PatchRingEdgeHelper(IDefaultValues defaultValues, IWaterlines waterlines)
    {
        this.defaultValues = defaultValues;
        this.waterlines = waterlines;
    }

    public Scale Scale => scale ?? (scale = GetScale());

    private Scale GetScale()
    {
        return new Scale(0, 1, 0)
        {
            ALWL = Math.Abs(waterlines.EffectiveHullMaxX - waterlines.EffectiveHullMinX),
            XMID = (waterlines.EffectiveHullMaxX + waterlines.EffectiveHullMinX) / 2,
            PTY1 = 0
        };
    }
}
