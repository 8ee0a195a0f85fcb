using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// The meshing jobs the programs start: the dry hull file, the hull FEM file and the
    /// free-surface FEM files.
    /// </summary>
    public static class ModelMesher
    {
        /// <summary>
        /// Runs the read; a non-fatal error is logged with the file name and gives an empty T.
        /// </summary>
        public static T HandleRead<T>(string fileName, Utils.Func<T> read) where T : class, new()
        {
            try
            {
                return read() ?? new T();
            }
            catch (Exception ex) when (!ex.IsFatal())
            {
                SesamLog.Current.WriteLine($"Error in reading {fileName}: {ex.Message}");
                return new T();
            }
        }

        /// <summary>
        /// Writes the section model of the outer hull, in global coordinates, to
        /// FilePrefix_dry.ssg and that of tank n to FilePrefix_dry.ssg_tankn, with the
        /// transformation and the symmetry of their waterlines (Isx or Isy 0 switches it off).
        /// </summary>
        public static void CreateDryMeshFile(DefaultValues defaults, string workingDirectory)
        {
            var parameters = PlnToSsgTransformer.CreateTransformer(defaults).Parameters;
            var fileName = Path.Combine(workingDirectory, defaults.FilePrefix + "_dry.ssg");
            for (int tank = 0; tank <= defaults.Tankno; tank++)
            {
                var model = PlnFileReader.ReadSectionModel(defaults, workingDirectory, tank);
                var waterlines = new List<IWaterline>();
                new Waterlines(model, defaults, waterlines).CreateWaterlinesIgnoreType();
                var symmetry = model.SymmetrySetting;
                if (waterlines.Count > 0)
                {
                    var data = new GlobalModelData(tank);
                    waterlines.ForEach(x => x.Points.ForEach(y => data.StoreMinMax(y.AsGeometryPoint3d())));
                    symmetry = data.GetSymmetry(defaults.Isx, defaults.Isy);
                }
                SsgFileWriter.Write(tank == 0 ? fileName : fileName + "_tank" + tank, model, tank, parameters, symmetry);
            }
        }

        public static void CreateHullFemFile(int femFilePrefix)
        {
            // The hull's wet panels in global coordinates, the port side mirrored when the model gives only it.
            var defaults = DefaultsReader.ReadDefaultValues(Constants.DEFAULT_FILE_NAME);
            var model = PlnFileReader.ReadSectionModel(defaults, "");
            var patches = new List<MeshPatchBase>(new HullMeshModel(model, defaults).GetWetPatchEnumerable());
            FemWriter.WriteMeshFile(defaults.FilePrefix + "_hullT" + femFilePrefix + ".FEM", model.SymmetrySetting, patches);
        }

        /// <summary>
        /// Writes one FEM file per model of the settings file that has patches, beside it:
        /// &lt;FilePrefix&gt;T&lt;N&gt;.FEM for the outer surface, &lt;FilePrefix&gt;_tank&lt;k&gt;T&lt;N&gt;.FEM for tank k.
        /// </summary>
        public static void CreateMeshFiles(string xmlFile, int femFilePrefix, bool interactive = false)
        {
            var models = SurfaceMeshModelSerializer.ReadModel(xmlFile, interactive);
            var directory = Path.GetDirectoryName(xmlFile);
            var defaults = HandleRead(Constants.DEFAULT_FILE_NAME, () => DefaultsReader.ReadDefaultValues(Path.Combine(directory, Constants.DEFAULT_FILE_NAME)));
            var prefix = string.IsNullOrEmpty(defaults.FilePrefix) ? Regex.Replace(Path.GetFileNameWithoutExtension(xmlFile), "_fs$", "") : defaults.FilePrefix;
            var written = 0;
            for (int k = 0; k < models.Count; k++)
            {
                if (models[k] == null || models[k].RealizedPatches.Count == 0)
                    continue;
                var patches = models[k].RealizedPatches.ToList();
                var channel = models[k].CreateChannelPatch();
                if (channel != null)
                    patches.Add(channel);
                var fileName = Path.Combine(directory, prefix + (k == 0 ? "" : "_tank" + k) + "T" + femFilePrefix + ".FEM");
                FemWriter.WriteMeshFile(fileName, models[k].SymmetrySetting, patches);
                SesamLog.Current.WriteLine($"{fileName} is written with {patches.Count} patches.");
                written++;
            }
            if (written == 0)
                throw new InvalidOperationException($"No patches to mesh in {xmlFile}" +
                    (models.Any(m => m != null && m.IsWaterlinesRecreated) ? ": the waterlines were recreated and the patches removed." : "."));
        }

        /// <summary>
        /// Meshes the free surface around the hull's waterlines out to the outer radius (in hull
        /// lengths) and writes it as FEM; with kutta set, also the Kutta conditions of the wake
        /// patches, one a line.
        /// </summary>
        public static void CreateFreeSurfaceMeshFiles(DefaultValues defaults, int femFilePrefix)
        {
            var sectionModel = PlnFileReader.ReadSectionModel(defaults, "");
            var waterlines = new Waterlines(sectionModel, defaults, new List<IWaterline>());
            waterlines.CreateWaterlines();
            var ringEdge = new PatchRingEdge(waterlines, new PatchRingEdgeHelper(defaults, waterlines), defaults.OuterRadius);
            var tracker = new WakePatchTracker(new PatchEdgesFinder(waterlines, ringEdge), new MeshingSolverWrapper());
            var surfaceMeshModel = new SurfaceMeshModel();
            new SurfacePatchMeshFinder(waterlines, tracker, tracker).FindMeshPatches().ForEach(surfaceMeshModel.RealizedPatches.Add);
            tracker.WakePatches.ForEach(surfaceMeshModel.WakePatches.Add);

            FemWriter.WriteMeshFile($"{defaults.FilePrefix}T{femFilePrefix}.FEM", sectionModel.SymmetrySetting, surfaceMeshModel.RealizedPatches);
            if (defaults.Kutta != 0)
            {
                var kuttaConditions = KuttaCondition.CreateKuttaConditions(surfaceMeshModel, new HullMeshModel(sectionModel, defaults));
                File.WriteAllLines($"{defaults.FilePrefix}_kutta.txt", kuttaConditions.Select(x => x.String));
            }
        }
    }
}
