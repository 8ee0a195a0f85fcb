/*
 * Loads surface-mesh settings from an XML file and turns them into mesh models, and writes lists
 * of models back to that format. ReadModel reads a "defaults" file from the XML file's folder, may
 * build a dry mesh file from it, and may read a dry .ssg setting as a reference. It then
 * deserializes one setting or an array of tank settings, depending on the tank count. Any tank
 * whose transformation or symmetry differs from the dry reference gets the dry waterlines, and the
 * file is rewritten. SaveModel stamps transformation parameters from the same kind of defaults
 * file, and both methods use GetKnownTypes so that patch subclasses round-trip.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Properties;
using Galdalor.Sesam.HydroMesh.Utils;

namespace Galdalor.Sesam.HydroMesh.Serialization
{
    public static class SurfaceMeshModelSerializer
    {
        /// <summary>
        /// Returns one model per setting that could be built, so the list can be shorter than the
        /// number of tanks. With interactive set, the user may be asked whether to clear split
        /// curves.
        /// </summary>
        public static List<SurfaceMeshModel> ReadModel(string xmlFileName, bool interactive = false)
        {
            var workingDirectory = Path.GetDirectoryName(xmlFileName);
            var defaultsFileName = Path.Combine(workingDirectory, "defaults");
            var defaultValues = ModelMesher.HandleRead("defaults", () => DefaultsReader.ReadDefaultValues(defaultsFileName));
            var settings = new List<SurfaceMeshModelSetting>();
            var models = new List<SurfaceMeshModel>();
            // The lowercase check makes the extension test case-insensitive, so a defaults
            // FileName of "hull.PLN" also triggers the dry mesh build. Failures that are not fatal
            // are ignored, and reading goes on.
            if (!String.IsNullOrEmpty(defaultValues.FileName) && defaultValues.FileName.ToLower().EndsWith("pln"))
            {
                try
                {
                    ModelMesher.CreateDryMeshFile(defaultValues, workingDirectory);
                }
                catch (Exception ex)
                {
                    if (ex.IsFatal()) throw;
                }
            }
            SurfaceMeshModelSetting drySetting = null;
            // For "ship_fs.xml" this gives "ship.pln". A name without "_fs.xml" is left unchanged,
            // so the .pln test below fails for it.
            var plnFileName = xmlFileName
                .Replace("_fs.xml", ".pln");
            // The dry settings are the reference for the check below. They are read only when the
            // XML file is missing or a matching .pln file exists. If the read fails, drySetting stays
            // null and no waterlines are compared.
            if (!File.Exists(xmlFileName) || (File.Exists(plnFileName) && plnFileName.ToLower().EndsWith(".pln")))
            {
                try
                {
                    // The same suffix swap turns "ship_fs.xml" into "ship_dry.ssg".
                    var drySettingFilePath = xmlFileName
                    .Replace("_fs.xml", "_dry.ssg");
                    drySetting = SsgFileReader.ReadSetting(drySettingFilePath, 0);
                }

                catch (Exception ex)
                {
                    if (ex.IsFatal()) throw;
                }
            }

            var isModified = false;
            using (var xmlStream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // A nonzero Tankno means the file holds an array of settings, one per tank, so the
                // array serializer replaces the single one.
                XmlSerializer serializer = new XmlSerializer(typeof(SurfaceMeshModelSetting), GetKnownTypes());
                if (defaultValues.Tankno != 0)
                    serializer = new XmlSerializer(typeof(SurfaceMeshModelSetting[]), GetKnownTypes());
                // Handles elements that match no member of the setting and maps them onto current
                // properties: SurfaceWidth goes to ChannelLength, SurfaceHeight to ChannelWidth
                // and SurfaceDepth to ChannelDepth. Numbers are parsed with the invariant culture,
                // so "12.5" always means twelve and a half.
                serializer.UnknownElement += (s, a) =>
                {
                    var objectBeingDeserialized = a.ObjectBeingDeserialized as SurfaceMeshModelSetting;
                    if (objectBeingDeserialized == null) return;
                    var element = a.Element;
                    Console.WriteLine(element.Name);
                    switch (element.Name)
                    {
                        case "SurfaceWidth":
                            objectBeingDeserialized.ChannelLength = Double.Parse(element.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case "SurfaceHeight":
                            objectBeingDeserialized.ChannelWidth = Double.Parse(element.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case "SurfaceDepth":
                            objectBeingDeserialized.ChannelDepth = Double.Parse(element.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case "IsSymmetric":
                            var isSymmetric = Boolean.Parse(element.InnerText);
                            // DoubleSymmetric is never downgraded here, so the result is the same
                            // whichever of IsSymmetric or IsDoubleSymmetric comes first. Both true
                            // gives DoubleSymmetric.
                            if (objectBeingDeserialized.SymmetrySetting != Symmetry.DoubleSymmetric && isSymmetric)
                                objectBeingDeserialized.SymmetrySetting = Symmetry.XZSymmetricOnly;
                            break;
                        case "IsDoubleSymmetric":
                            if (Boolean.Parse(element.InnerText))
                                objectBeingDeserialized.SymmetrySetting = Symmetry.DoubleSymmetric;
                            break;
                    }
                };
                // Holds Tankno + 1 slots, for example one slot when Tankno is 0. The array branch
                // below replaces it, and that array must have at least Tankno + 1 entries for the
                // loop.
                var tankSettings = new SurfaceMeshModelSetting[defaultValues.Tankno + 1];

                if (defaultValues.Tankno == 0)
                {
                    try
                    {
                        // If deserialization fails here, the error is written to the console and
                        // passed on to the caller, as it is for tanks.
                        tankSettings[0] = serializer.Deserialize(xmlStream) as SurfaceMeshModelSetting;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        throw;
                    }
                }
                else
                {
                    tankSettings = serializer.Deserialize(xmlStream) as SurfaceMeshModelSetting[];
                }

                for (var i = 0; i <= defaultValues.Tankno; i++)
                {
                    var tankSetting = tankSettings[i];
                    // A tank is checked only when it has stored parameters and a dry reference was
                    // read. Otherwise it is kept as loaded.
                    if (tankSetting != null && tankSetting.TransformationParameters != null && drySetting != null)
                    {

                        // Parameters are rebuilt from the dry setting's own parameters and
                        // compared with the stored ones. Either a parameter mismatch or a symmetry
                        // mismatch marks the tank.
                        var newParameters = PlnToSsgTransformer.CreateTransformer(drySetting.TransformationParameters).Parameters;
                        tankSetting.NeedsToRecreateWaterlines =
                            !newParameters.Equals(tankSetting.TransformationParameters) ||
                            drySetting.SymmetrySetting != tankSetting.SymmetrySetting;
                        if (tankSetting.NeedsToRecreateWaterlines)
                        {
                            // Old waterlines and patches are dropped together before the dry
                            // waterlines, symmetry and transformation are taken over.
                            tankSetting.Waterlines.Clear();
                            tankSetting.Patches = null;
                            tankSetting.Waterlines.AddRange(drySetting.Waterlines);
                            tankSetting.SymmetrySetting = drySetting.SymmetrySetting;
                            tankSetting.TransformationParameters = drySetting.TransformationParameters;
                            if (interactive)
                            {
                                // Only a Yes answer clears the split curves. No keeps them with
                                // the new waterlines.
                                if (MessageBox.Show(Resources.MeshingParametersChangedMessage, "Waterline recreated", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    tankSetting.SplitCurves.Clear();
                            }
                            // The model built here only signals success by being non-null. A
                            // non-null result sets the rewrite flag, and the models returned are
                            // built again below.
                            var model = SurfaceMeshModel.CreateInstanceFrom(tankSetting, true);
                            if (model != null)
                                isModified = true;
                        }
                    }
                    // Every slot is added, including null ones, so the count matches the tanks
                    // read.
                    settings.Add(tankSettings[i]);
                }
            }
            if (isModified)
            {
                // The XML file is overwritten with the updated settings. Serialization errors are
                // only printed, and loading continues.
                using (var stream = new StreamWriter(xmlFileName))
                {
                    try
                    {
                        // One setting is written as a single element and more as an array,
                        // matching the two shapes the reader accepts.
                        if (settings.Count == 1)
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SurfaceMeshModelSetting), GetKnownTypes());
                            serializer.Serialize(stream, settings[0]);
                        }
                        else
                        {
                            var serializer = new XmlSerializer(typeof(SurfaceMeshModelSetting[]), GetKnownTypes());
                            serializer.Serialize(stream, settings.ToArray());
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            foreach (var setting in settings)
            {
                try
                {
                    // Each setting is built on its own. A failure is printed and that setting is
                    // skipped, so the other tanks still load.
                    models.Add(SurfaceMeshModel.CreateInstanceFrom(setting, true));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return models;
        }

        public static void SaveModel(List<SurfaceMeshModel> listSurfaceMeshModel, string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                // Entitized newlines keep line breaks inside text values when the file is read
                // back.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    NewLineHandling = NewLineHandling.Entitize
                };
                XmlWriter xmlWriter = XmlWriter.Create(writer, settings);
                DefaultValues defaultValues;
                // Without a readable defaults file, each setting keeps the transformation
                // parameters it got from its model.
                try
                {
                    defaultValues = DefaultsReader.ReadDefaultValues(Path.Combine(Path.GetDirectoryName(fileName), "defaults"));
                }
                catch (Exception ex)
                {
                    if (ex.IsFatal()) throw;
                    defaultValues = null;
                }
                var modelSettings = new List<SurfaceMeshModelSetting>();
                foreach (var surfaceMeshModel in listSurfaceMeshModel)
                {
                    var setting = SurfaceMeshModel.CreatePersistentSetting(surfaceMeshModel);
                    if (defaultValues != null)
                    {
                        // Every setting receives parameters derived from the same defaults, so all
                        // tanks share one transformation.
                        setting.TransformationParameters = PlnToSsgTransformer.CreateTransformer(defaultValues).Parameters;
                    }
                    modelSettings.Add(setting);
                }

                // A single model is written as one element. Zero models or several are written as
                // an array.
                if (modelSettings.Count == 1)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SurfaceMeshModelSetting), GetKnownTypes());                
                    serializer.Serialize(xmlWriter, modelSettings[0]);
                }
                else
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SurfaceMeshModelSetting[]), GetKnownTypes());
                    serializer.Serialize(xmlWriter, modelSettings.ToArray());
                }
            }
        }

        private static Type[] GetKnownTypes()
        {

            // These types are passed to every serializer so that members typed as a base patch
            // setting can hold these derived settings in both reading and writing.
            return new List<Type>
                {
                typeof(MeshPatchSetting),
                typeof(SurfaceMeshPatchSetting),
                typeof(MergedSurfaceMeshPatchSetting)
                }.ToArray();
        }
    }
}
