using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Utils;
using System;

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

        public static void CreateDryMeshFile(DefaultValues defaults, string workingDirectory)
        {
            throw new NotImplementedException("The dry hull file is not written yet.");
        }

        public static void CreateHullFemFile(int femFilePrefix)
        {
            throw new NotImplementedException("The hull FEM file is not written yet.");
        }

        public static void CreateMeshFiles(string xmlFile, int femFilePrefix, bool interActive = false)
        {
            throw new NotImplementedException("The free-surface FEM files are not written yet.");
        }

        public static void CreateFreeSurfaceMeshFiles(DefaultValues defaults, int femFilePrefix)
        {
            throw new NotImplementedException("The automatic free-surface mesh is not written yet.");
        }
    }
}
