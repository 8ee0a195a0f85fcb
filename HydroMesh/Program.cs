/*
 * Starts the log, builds the mesh from the command-line arguments, then closes the log.
 */
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;

namespace HydroMesh
{
    public class Program
    {
        public static void Main(string[] args)
        {
            SesamLog.InitializeLog();
            MeshWorker.CreateMesh(args);
            SesamLog.Current.CloseLog();
        }
    }
}
