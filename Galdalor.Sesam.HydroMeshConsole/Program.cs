/*
 * Chooses one of three mesh-generation modes from the command-line arguments and logs the outcome.
 * With no arguments it reads a defaults file and writes a dry mesh file. A first argument ending
 * in "fem" writes hull FEM files. Any other first argument must end in ".xml" and drives full mesh
 * generation. The log is opened before any branch and closed before each return or exit.
 */
using System;
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;

namespace Galdalor.Sesam.HydroMeshConsole
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateMesh(args);
        }

        public static void CreateMesh(params string[] args)
        {
            SesamLog.InitializeLog();
            if (args.Length == 0)
            {
                var defaultValues = ModelMesher.HandleRead<DefaultValues>(Constants.DEFAULT_FILE_NAME, () => DefaultsReader.ReadDefaultValues(Constants.DEFAULT_FILE_NAME));
                // An empty FileName means the defaults could not be read; the method closes the
                // log and returns without writing any file.
                if (string.IsNullOrEmpty(defaultValues.FileName))
                {
                    SesamLog.Current.CloseLog();
                    return;
                }
                else
                {
                    ModelMesher.CreateDryMeshFile(defaultValues, "");
                    SesamLog.Current.WriteLine("dry_ssg is generated as input to HydroMeshSetup!");
                }
            }
            else
            {
                // The match ignores case through ToLower and needs no dot, so "hull.FEM" and
                // "hullfem" both select the hull branch.
                if (args[0].ToLower().EndsWith("fem"))
                {
                    ModelMesher.CreateHullFemFile(GetFemfilePrefix(args));
                    SesamLog.Current.WriteLine("FEM files for hull are generated!");
                }
                else
                {
                    if (!args[0].ToLower().EndsWith(".xml"))
                    {
                        SesamLog.Current.WriteLine("Free surface configuration file is not in correct format, file name should ends with .xml.");
                        SesamLog.Current.CloseLog();
                        // Exits with code 1 on a bad file name, so callers can tell this failure
                        // from success; the log is closed first because Exit skips the final CloseLog.
                        Environment.Exit(1);
                    }
                    ModelMesher.CreateMeshFiles(args[0], GetFemfilePrefix(args));
                    SesamLog.Current.WriteLine("Mesh generation succeeds!");
                }
            }

            SesamLog.Current.CloseLog();
        }

        /// <summary>
        /// Reads the optional second argument as the output prefix and accepts 1 to 1000 inclusive.
        /// For example, "500" gives 500, while "0", "1001" or "abc" log a warning and give 73.
        /// </summary>
        private static int GetFemfilePrefix(string[] args)
        {
            var femFileNumber = 73;
            if (args.Length > 1)
            {
                // TryParse writes 0 to femFileNumber when parsing fails, so the default has to be
                // restored below rather than kept from its initial value.
                if (!int.TryParse(args[1], out femFileNumber) || femFileNumber > 1000 || femFileNumber < 1)
                {
                    SesamLog.Current.WriteLine("Ignoring invalid femfile prefix for output, please enter a number between 1 and 1000.");
                    femFileNumber = 73;
                }
            }

            return femFileNumber;
        }
    }
}
