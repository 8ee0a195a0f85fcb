using System;
using System.IO;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// The run's log: each line goes to HydroMesh.log in the working directory and to standard
    /// output. Before InitializeLog, and after CloseLog, lines go to standard output only.
    /// </summary>
    public class SesamLog
    {
        public const string LogFileName = "HydroMesh.log";
        private static SesamLog current;
        private StreamWriter writer;

        public static SesamLog Current => current ??= new SesamLog();

        public static void InitializeLog()
        {
            Current.CloseLog();
            current.writer = new StreamWriter(LogFileName, false) { AutoFlush = true };
        }

        public void WriteLine(string message)
        {
            Console.WriteLine(message);
            writer?.WriteLine(message);
        }

        public void CloseLog()
        {
            writer?.Dispose();
            writer = null;
        }
    }
}
