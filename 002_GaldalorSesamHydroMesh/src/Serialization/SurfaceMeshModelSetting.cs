using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdalor.Sesam.HydroMesh.Serialization
{
    /// <summary>
    /// What is saved of a free-surface model in the _fs.xml file.
    /// </summary>
    public class SurfaceMeshModelSetting
    {
        public TransformationParameters TransformationParameters { get; set; }
        public Symmetry SymmetrySetting { get; set; }
        public List<Polyline> Waterlines { get; set; } = new List<Polyline>();
        public List<Polyline> SplitCurves { get; set; } = new List<Polyline>();
        public List<MeshPatchSetting> Patches { get; set; } = new List<MeshPatchSetting>();
        public SurfaceBoundaryType SurfaceBoundaryType { get; set; } = SurfaceBoundaryType.Circular;
        public double SurfaceRadius { get; set; } = Constants.DEFAULT_SURFACE_RADIUS;
        public double ChannelLength { get; set; } = Constants.DEFAULT_SURFACE_WIDTH;
        public double ChannelWidth { get; set; } = Constants.DEFAULT_SURFACE_HEIGHT;
        public double ChannelDepth { get; set; } = Constants.DEFAULT_SURFACE_DEPTH;
        public double MinimumAspectRatio { get; set; } = Constants.DEFAULT_ASPECT_RATIO;
        public Point3D StructureCenter { get; set; }
        public Point3D StructureCenterDefault { get; set; }
        public double StructureLength { get; set; }
        public CircleCenter CenterOfCircle { get; set; }
        public double Zlevel { get; set; }

        [XmlIgnore]
        public bool NeedsToRecreateWaterlines { get; set; }
    }
}
