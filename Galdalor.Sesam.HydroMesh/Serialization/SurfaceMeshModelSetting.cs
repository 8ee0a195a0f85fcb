using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdalor.Sesam.HydroMesh.Serialization
{
    /// <summary>
    /// What is saved of a free-surface model in the _fs.xml file. The old names SurfaceWidth,
    /// SurfaceHeight, SurfaceDepth, IsSymmetric and IsDoubleSymmetric are no members, so the
    /// serializer maps them when it meets them.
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
        public int NumberOfLongitudinalElements { get; set; } = Constants.DEFAULT_SURFACE_MESH_COLUMNS;
        public int NumberOfGirthwiseElements { get; set; } = Constants.DEFAULT_SURFACE_MESH_ROWS;
        public double MinimumAspectRatio { get; set; } = Constants.DEFAULT_ASPECT_RATIO;
        public Point3D StructureCenter { get; set; }
        public Point3D StructureCenterDefault { get; set; }
        public double StructureLength { get; set; }
        public CircleCenter CenterOfCircle { get; set; }
        public double Zlevel { get; set; }
        /// <summary>
        /// The water inside the waterlines is meshed (a tank), not the water around them.
        /// </summary>
        public bool InsideWaterlines { get; set; }

        [XmlIgnore]
        public bool NeedsToRecreateWaterlines { get; set; }
    }
}
