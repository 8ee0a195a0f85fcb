/*
 * Loads surface mesh models from a file, choosing the reader by extension (.xml, .fem, .pln or
 * .ssg), and saves models as XML. FileName and OutputFileName are state shared across the calls.
 * Each opener reads a "defaults" file beside the input and usually takes the output prefix from
 * it, and SaveFile later builds its target name from that prefix. An open should therefore come
 * before SaveFile, or the save writes "FilePrefix_fs.xml". Non-fatal read errors are logged and
 * shown in a message box instead of being thrown.
 */
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Polyline = Galdalor.Sesam.HydroMesh.Geometries.Polyline;
using SurfaceMeshModel = Galdalor.Sesam.HydroMesh.Models.SurfaceMeshModel;

namespace HydroMeshSetup.DomainLayer
{
    public class Workspace
    {
        public Workspace(string fileName)
        {
            this.FileName = fileName;
        }

        public bool Modified { get; set; }
        public string FileName { get; private set; }
        public string OutputFileName { get; private set; } = "FilePrefix";

        /// <summary>
        /// Extensions match without regard to case, so "Hull.XML" opens as XML. An unknown
        /// extension gives null, not an empty list, and a failed XML read also gives null, so
        /// callers must check for null.
        /// </summary>
        public List<SurfaceMeshModel> OpenFile()
        {
            if (FileName.EndsWith(".xml", true, null))
                return OpenXmlFile(FileName);
            else if (FileName.EndsWith(".fem", true, null))
                return OpenFemFile(FileName);
            else if (FileName.EndsWith(".pln", true, null))
                return OpenPLNFile(FileName);
            else if (FileName.EndsWith(".ssg", true, null))
                return OpenSsgFile(FileName);
            else
                return null;
        }

        /// <summary>
        /// FileName is set here only indirectly, by ReadDefaultsFile. Unreadable defaults give an
        /// empty list. Finding no waterline throws NoWaterlineException, which is not caught here
        /// and reaches the caller.
        /// </summary>
        private List<SurfaceMeshModel> OpenPLNFile(string fileName)
        {
            var defaults = ReadDefaultsFile(fileName);
            if (defaults == null || IsInvalidFileName(fileName, defaults.FileName))
                return new List<SurfaceMeshModel>();
            OutputFileName = defaults.FilePrefix;                                       //Set OutputFileName from defaults
            List<IWaterline> waterlines = FreeSurfaceMesher.GetWaterlinesIgnoreType(defaults);
            if (waterlines == null || waterlines.Count == 0)
                throw new NoWaterlineException("No waterline detected from the model, please check the model and loading condition.");
            var waterlineSettingsFromModel = CreateSettings(defaults, waterlines);

            return new List<SurfaceMeshModel> { SurfaceMeshModel.CreateInstanceFrom(waterlineSettingsFromModel, modified: false) };
        }

        /// <summary>
        /// Builds one model setting from the waterlines and defaults. Symmetry is first detected
        /// from the waterline points' extent, and the defaults can then only switch it off.
        /// </summary>
        private SurfaceMeshModelSetting CreateSettings(IDefaultValues defaultValues, List<IWaterline> waterlines)
        {
            var settings = new SurfaceMeshModelSetting();
            waterlines.ForEach(x => { settings.Waterlines.Add(new Polyline(x.Points, PolylineType.Waterline)); });            
            settings.MinimumAspectRatio = defaultValues.MinAspect;
            // Only the value 1 sets the default structure center to the origin. Any other value
            // leaves it unset.
            if (defaultValues.CircleCenter == 1)
            {
                settings.StructureCenterDefault = new Point3D(0, 0, 0);
            }
            settings.TransformationParameters = new TransformationParameters(defaultValues.RotateFirst, defaultValues.Dx, defaultValues.Dy, defaultValues.Dz, defaultValues.Heel, defaultValues.Trim, defaultValues.Rotz);
            // GlobalModelData gathers the minimum and maximum over every point of every waterline.
            // The symmetry tests and the structure length come from these bounds.
            GlobalModelData globalData = new GlobalModelData(0);
            waterlines.ForEach(x => x.Points.ForEach(y => globalData.StoreMinMax(y.AsGeometryPoint3d())));
            bool xzSym = globalData.IsXzSymmetric();
            if (xzSym)
            {
                // An explicit Isx of 0 cancels detected XZ symmetry. A null or nonzero value keeps
                // the detected result. Nothing here can turn on symmetry that was not detected.
                if (defaultValues.Isx.HasValue && defaultValues.Isx.Value == 0)
                {
                    xzSym = false;
                }
            }
            bool yzSym = globalData.IsYzSymmetric();
            if (yzSym)
            {
                if (defaultValues.Isy.HasValue && defaultValues.Isy.Value == 0)
                {
                    yzSym = false;
                }
            }
            // Exactly one of these four tests holds. For example, if both symmetries are detected
            // but Isy is 0, then yzSym is false and the result is XZSymmetricOnly.
            if (xzSym && yzSym)
                settings.SymmetrySetting = Symmetry.DoubleSymmetric;
            if (xzSym && !yzSym)
                settings.SymmetrySetting = Symmetry.XZSymmetricOnly;
            if (!xzSym && yzSym)
                settings.SymmetrySetting = Symmetry.YZSymmetricOnly;
            if (!xzSym && !yzSym)
                settings.SymmetrySetting = Symmetry.None;
            settings.StructureLength = globalData.StructureLength();
            settings.StructureCenter = globalData.GetFreeSurfaceCenter(settings.SymmetrySetting.IsXZsymmetric(), null);
            // Needs StructureLength, so it runs after that value is set. Only pure XZ passes true;
            // DoubleSymmetric passes false.
            WaterlineAdjuster.Adjust(settings.Waterlines, settings.StructureLength, settings.SymmetrySetting == Symmetry.XZSymmetricOnly);
            foreach (var waterline in settings.Waterlines)
            {
                waterline.Redirect(true);
            }
            return settings;
        }

        /// <summary>
        /// Makes OutputFileName + "_fs.xml" the FileName before writing, so prefix "ship" gives
        /// "ship_fs.xml" even if the save fails. Non-fatal errors are logged and shown, not
        /// rethrown, and give false.
        /// </summary>
        public bool SaveFile(List<SurfaceMeshModel> listSurfaceMeshModel)
        {
            FileName = OutputFileName + "_fs.xml";
            try
            {
                SurfaceMeshModelSerializer.SaveModel(listSurfaceMeshModel, FileName);
                return true;
            }
            catch(Exception ex)
            {
                if (ex.IsFatal())
                    throw;
                SesamLog.Current.WriteLine(ex.Message);
                SesamLog.Current.WriteLine(ex.StackTrace);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Reads the main model and then one model per tank. If a later read throws, the list keeps
        /// the main model and the tanks read before it. If the main read throws, the empty list
        /// from above is returned.
        /// </summary>
        private List<SurfaceMeshModel> OpenSsgFile(string fileName)
        {
            FileName = fileName;
            var defaults = ReadDefaultsFile(fileName);
            if (defaults == null || IsInvalidFileName(fileName, defaults.FileName))
                return new List<SurfaceMeshModel>();
            OutputFileName = defaults.FilePrefix;                                       //Set OutputFileName from defaults
            List<SurfaceMeshModel> listSurfaceMeshModel = new List<SurfaceMeshModel>();
            try
            {
                listSurfaceMeshModel = new List<SurfaceMeshModel> { SsgFileReader.ReadModel(fileName) };
                // Tank files are named from the full input name, so tank 1 of "hull.ssg" is read
                // from "hull.ssg_tank1". Zlevel is zero-based, so it needs at least Tankno
                // entries. Tank n receives n + 1 as its third argument, so tank 1 gets 2.
                if (defaults.Tankno >= 1)
                {
                    for(int tankNo = 1; tankNo <= defaults.Tankno; tankNo++)
                    {
                        SurfaceMeshModel tankModel = SsgFileReader.ReadModel(fileName+ "_tank" + tankNo, defaults.Zlevel[tankNo - 1], tankNo + 1);
                        listSurfaceMeshModel.Add(tankModel);
                    }
                }
            }
            catch(Exception ex)
            {
                if (ex.IsFatal())
                    throw;
                SesamLog.Current.WriteLine(ex.Message);
                SesamLog.Current.WriteLine(ex.StackTrace);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return listSurfaceMeshModel;
        }

        /// <summary>
        /// The prefix comes from the defaults only when the defaults' FileName equals the opened
        /// name exactly. Otherwise it is derived from the file name.
        /// </summary>
        private List<SurfaceMeshModel> OpenXmlFile(string fileName)
        {
            List<SurfaceMeshModel> surfaceMeshModels = null;
            FileName = fileName;
            var defaults = ReadDefaultsFile(fileName);
            if (defaults != null && defaults.FileName == fileName)
            {
                OutputFileName = defaults.FilePrefix;                                       //Set OutputFileName from defaults
            }
            else
            {
                // This strips four characters for ".xml" in any case, then strips every trailing
                // "_fs". For example, "ship_fs_fs.xml" becomes "ship". A file written by SaveFile
                // therefore saves back to the same "ship_fs.xml" instead of growing its suffix.
                OutputFileName = FileName[0..^(".xml".Length)];                             //Set OutputFileName
                while (OutputFileName.EndsWith("_fs", true, null))
                    OutputFileName = OutputFileName[0..^"_fs".Length];
            }
            try
            {
                surfaceMeshModels = SurfaceMeshModelSerializer.ReadModel(FileName, false);
            }
            catch(Exception ex)
            {
                if (ex.IsFatal())
                    throw;
                SesamLog.Current.WriteLine(ex.Message);
                SesamLog.Current.WriteLine(ex.StackTrace);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return surfaceMeshModels;
        }

        /// <summary>
        /// Sets FileName as a side effect, which the PLN and FEM openers rely on, since they do not
        /// set it themselves.
        /// </summary>
        private DefaultValues ReadDefaultsFile(string fileName)
        {
            FileName = fileName;

            // "defaults" has no extension and sits beside the opened file. A relative path is taken
            // from the working directory, its directory part kept.
            string? directoryRoot = System.IO.Path.IsPathRooted(fileName) ?
                System.IO.Path.GetDirectoryName(fileName): System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName));

            // GetDirectoryName returns null for a root path such as "C:\", and the empty-string
            // fallback then makes the bare name "defaults", which resolves against the working
            // directory.
            string defaultsFileName = System.IO.Path.Combine(directoryRoot?? string.Empty, "defaults");
            return ModelMesher.HandleRead(defaultsFileName, () => { return DefaultsReader.ReadDefaultValues(defaultsFileName); });
        }

        /// <summary>
        /// defaults starts as a fresh DefaultValues. If ReadDefaultsFile throws a non-fatal error,
        /// the FEM file is still read with these empty defaults. A null result from
        /// ReadDefaultsFile gives an empty list instead.
        /// </summary>
        private List<SurfaceMeshModel> OpenFemFile(string fileName)
        {
            DefaultValues defaults = new DefaultValues();
            try
            {
                defaults = ReadDefaultsFile(fileName);
                if (defaults == null || IsInvalidFileName(fileName, defaults.FileName))
                    return new List<SurfaceMeshModel>();
                OutputFileName = defaults.FilePrefix;
                // A pending error from the ErrorHandler singleton is shown only when its severity
                // is Warning. Other severities are passed over here.
                Error error = ErrorHandler.Instance.GetError;
                if(error != null)
                {
                    if(error.GetSeverity().Equals(Error.Severity.Warning))
                    {
                        MessageBox.Show(error.GetMessage() + "\nPlease verify that default file and model file are ok.", "Modelling issue, waterlines may be incorrect.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch(Exception ex)
            {
                if (ex.IsFatal())
                    throw;
                SesamLog.Current.WriteLine(ex.Message);
                SesamLog.Current.WriteLine(ex.StackTrace);
                MessageBox.Show(ex.Message);
            }
            // This read sits outside the try, so its exceptions reach the caller.
            return new List<SurfaceMeshModel> { FemFileReader.ReadModel(fileName, defaults, true) };
        }

        private bool IsInvalidFileName(string fileName, string fileNameFromDefault)
        {
            return false;
        }
    }
}
