using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Reads a dry hull file (_dry.ssg) back and cuts its waterlines at a z level.
    /// </summary>
    public static class SsgFileReader
    {
        internal const string Header = "TransformationParameters";

        /// <summary>
        /// The waterlines, symmetry and transformation of the file, with length and centre as the
        /// editor fills them for a section model.
        /// </summary>
        public static SurfaceMeshModelSetting ReadSetting(string fileName, double zLevel)
        {
            using var reader = new StreamReader(fileName);
            if (reader.ReadLine()?.Trim() != Header)
                throw new FormatException(fileName + " is no dry hull file");
            var rotateFirst = ParserHelper.ParseFlagLine(reader, "rotate first") == 1;
            var v = PlnFileReader.ReadNumbers(reader, 6);
            var settings = new SurfaceMeshModelSetting
            {
                TransformationParameters = new TransformationParameters(rotateFirst, v[0], v[1], v[2], v[3], v[4], v[5]),
                SymmetrySetting = (Symmetry)Enum.Parse(typeof(Symmetry), reader.ReadLine()),
                Zlevel = zLevel
            };
            var waterlines = new List<IWaterline>();
            new Waterlines(PlnFileReader.Read(reader, null, zLevel), new DefaultValues(), waterlines).CreateWaterlinesIgnoreType();
            AddWaterlines(settings, waterlines, null);
            return settings;
        }

        /// <summary>
        /// Adds the waterlines to the setting as the editor does for a section model: length and
        /// centre from their points, ends adjusted, turned clockwise. With defaults, the symmetry
        /// too, as their extent shows it.
        /// </summary>
        internal static void AddWaterlines(SurfaceMeshModelSetting settings, List<IWaterline> waterlines, IDefaultValues defaults)
        {
            waterlines.ForEach(x => settings.Waterlines.Add(new Polyline(x.Points, PolylineType.Waterline)));
            if (waterlines.Count == 0)
                return;
            var globalData = new GlobalModelData(0);
            waterlines.ForEach(x => x.Points.ForEach(y => globalData.StoreMinMax(y.AsGeometryPoint3d())));
            if (defaults != null)
                settings.SymmetrySetting = globalData.GetSymmetry(defaults.Isx, defaults.Isy);
            settings.StructureLength = globalData.StructureLength();
            settings.StructureCenter = globalData.GetFreeSurfaceCenter(settings.SymmetrySetting.IsXZsymmetric(), null);
            WaterlineAdjuster.Adjust(settings.Waterlines, settings.StructureLength, settings.SymmetrySetting == Symmetry.XZSymmetricOnly);
            foreach (var waterline in settings.Waterlines)
                waterline.Redirect(true);
        }

        /// <summary>
        /// The model of the outer surface (index 1) or of tank index - 1, whose water inside the
        /// waterlines is meshed.
        /// </summary>
        public static SurfaceMeshModel ReadModel(string fileName, double zLevel = 0, int index = 1)
        {
            var setting = ReadSetting(fileName, zLevel);
            setting.InsideWaterlines = index > 1;
            var model = SurfaceMeshModel.CreateInstanceFrom(setting);
            model.Name = index > 1 ? "Tank " + (index - 1) : "External";
            return model;
        }
    }
}
