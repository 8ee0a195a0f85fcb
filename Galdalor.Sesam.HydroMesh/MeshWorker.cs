/*
 * Routes an argument list to one ModelMesher mode and logs the outcome through SesamLog. No
 * arguments builds a dry mesh file from the defaults file; a first argument ending in "auto" runs
 * automatic free-surface meshing from the defaults, one ending in "fem" writes hull FEM files, and
 * one ending in ".xml" is meshed as a free-surface configuration. An optional second argument sets
 * the FEM output prefix through GetFemFilePrefix. Exceptions from the ModelMesher calls are logged
 * and swallowed, so callers get no exception or status back from them.
 */
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.IO;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh
{
    public static class MeshWorker
    {
        public static void CreateMesh(params string[] args)
        {
            if (args.Length == 0)
            {
                try
                {
                    var defaultValues = ModelMesher.HandleRead(Constants.DEFAULT_FILE_NAME,
                        new Utils.Func<DefaultValues>(() => DefaultsReader.ReadDefaultValues(Constants.DEFAULT_FILE_NAME)));

                    // An empty FileName in the defaults ends the run with a log line before any
                    // mesher output is created.
                    if (string.IsNullOrEmpty(defaultValues.FileName))
                    {
                        SesamLog.Current.WriteLine("Invalid file name in defaults file!");
                        return;
                    }

                    ModelMesher.CreateDryMeshFile(defaultValues, "");
                }
                catch (Exception ex)
                {
                    SesamLog.Current.WriteLine(ex.Message);
                    SesamLog.Current.WriteLine("Error in create dry mesh file! \n");
                    return;
                }
                SesamLog.Current.WriteLine("dry_ssg is generated as input to HydroMeshSetup!");
                return;
            }
            // Suffixes are tested on the lower-cased first argument in this order, so "RUN_AUTO"
            // selects auto mode and an "auto" suffix wins over the fem and xml checks.
            if (args[0].ToLower().EndsWith("auto"))
            {
                AutomaticFreeSurfaceMeshing(args);
                return;
            }
            if (args[0].ToLower().EndsWith("fem"))
            {
                try
                {
                    ModelMesher.CreateHullFemFile(GetFemFilePrefix(args));
                }
                catch (Exception ex)
                {
                    SesamLog.Current.WriteLine(ex.Message);
                    SesamLog.Current.WriteLine("Error in creating hull surface fem file! \n");
                    return;
                }
                SesamLog.Current.WriteLine("FEM files for hull are generated!");
                return;
            }

            // Anything not ending in ".xml" at this point is rejected with a message and no mesher
            // call.
            if (!args[0].ToLower().EndsWith(".xml"))
            {
                SesamLog.Current.WriteLine("Free surface configuration file is not in correct format, file name should ends with .xml.");
                return;
            }

            //override defaults with auto values if input configuration parameters have this comment..
            if (File.Exists(args[0]) && File.ReadAllLines(args[0]).FirstOrDefault() == "<!-- For HydroD4 regression test only: HydroMesh auto mode -->")
            {
                // The defaults file is rewritten on disk before auto meshing reads it, so the
                // forced values persist after this run; this step and the first-line check sit
                // outside any try block, so their I/O exceptions reach the caller.
                OverWriteDefaultsFile();
                AutomaticFreeSurfaceMeshing(args);
                return;
            }

            try
            {
                ModelMesher.CreateMeshFiles(args[0], GetFemFilePrefix(args), false);
            }
            catch (Exception ex)
            {
                SesamLog.Current.WriteLine(ex.Message);
                SesamLog.Current.WriteLine("Error in free surface meshing! \n");
                return;
            }
            SesamLog.Current.WriteLine("Mesh generation succeeds!");

        }

        private static void AutomaticFreeSurfaceMeshing(string[] args)
        {
            try
            {
                var defaultValues = ModelMesher.HandleRead(Constants.DEFAULT_FILE_NAME,
                    new Utils.Func<DefaultValues>(() => DefaultsReader.ReadDefaultValues(Constants.DEFAULT_FILE_NAME)));

                if (string.IsNullOrEmpty(defaultValues.FileName))
                {
                    SesamLog.Current.WriteLine("Invalid file name in defaults file!");
                    return;
                }

                ModelMesher.CreateFreeSurfaceMeshFiles(defaultValues, GetFemFilePrefix(args));
            }
            catch (Exception ex)
            {
                SesamLog.Current.WriteLine(ex.Message);
                SesamLog.Current.WriteLine("Error in free surface automatic meshing! \n");
                return;
            }
            SesamLog.Current.WriteLine("free surface mesh is generated! \n");
        }

        /// <summary>
        /// Replaces whole lines that start with one of four keys and leaves every other line as it
        /// was; "scrad" matches only with a space after the equals sign, and a key absent from the
        /// file is not added.
        /// </summary>
        static void OverWriteDefaultsFile()
        {
            var allLines = File.ReadAllLines(Constants.DEFAULT_FILE_NAME);
            for (int i = 0; i < allLines.Length; i++)
            {
                if (allLines[i].StartsWith("rad ="))
                    allLines[i] = "rad = 5";

                if (allLines[i].StartsWith("minwk ="))
                    allLines[i] = "minwk = 6";

                if (allLines[i].StartsWith("minrec ="))
                    allLines[i] = "minrec = 6";

                if (allLines[i].StartsWith("scrad = "))
                    allLines[i] = "scrad = 1";
            }

            File.WriteAllLines(Constants.DEFAULT_FILE_NAME, allLines);
        }

        /// <summary>
        /// Returns the second argument when it parses as an integer from 1 to 1000, else 73: "500"
        /// gives 500, while "0", "1001" or "abc" each log a warning and give 73. The literal is
        /// returned again because TryParse has already overwritten prefix.
        /// </summary>
        private static int GetFemFilePrefix(string[] args)
        {
            int prefix = 73;
            if (args.Length <= 1) return prefix;
            if (int.TryParse(args[1], out prefix) && prefix <= 1000 && prefix >= 1) return prefix;
            SesamLog.Current.WriteLine("Ignoring invalid fem file prefix for output, please enter a number between 1 and 1000.");
            return 73;
        }
    }
}
