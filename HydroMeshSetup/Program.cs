/*
 * Starts either without a window or with the main form. A -s or /silent option makes it build the
 * mesh from the remaining arguments, close the log and exit. Otherwise it runs MainForm, logging
 * unhandled non-fatal UI-thread exceptions, and closes the log when the form exits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalor.Sesam.HydroMesh;
using Galdalor.Sesam.HydroMesh.IO;
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using HydroMeshSetup.Controls;
using HydroMeshSetup.DomainLayer;
using SurfaceMeshModel = Galdalor.Sesam.HydroMesh.Models.SurfaceMeshModel;

namespace HydroMeshSetup
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            SesamLog.InitializeLog();

            List<string> silentOptions = new List<string>() { "-s", "/silent" };
            string[] argsFiltered;
            // Returns whether a silent option was present. argsFiltered is the list passed to
            // MeshWorker.
            bool isSilent = CommandLineArgsTools.FilterOptions(args, silentOptions, out argsFiltered);
            if (isSilent)
            {
                MeshWorker.CreateMesh(argsFiltered);
                SesamLog.Current.CloseLog();
                return;
            }

            Application.EnableVisualStyles();
            // WinForms requires this before any window is created, so it comes before
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;

            // MainForm receives the raw arguments, which is acceptable because this path runs only
            // when no silent option was given.
            Application.Run(new MainForm(args));
            SesamLog.Current.CloseLog();
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Fatal exceptions return at once, without being logged.
            if (Galdalor.Sesam.HydroMesh.Utils.ExceptionHelper.IsFatal(e.Exception))
                return;

            try
            {
                SesamLog.Current.WriteLine(e.Exception.Message);
                SesamLog.Current.WriteLine(e.Exception.StackTrace);
            }
            finally
            {
                // The log is closed in finally, so it closes even when writing the message or the
                // stack trace throws.
                SesamLog.Current.CloseLog();
            }
        }

    }
}
