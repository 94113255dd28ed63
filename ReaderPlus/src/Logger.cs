using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ReaderPlus
{
    /// <summary>
    /// Appends errors to the program's log file; safe to call from any thread.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();

        public static string LogFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ReaderPlus", "ReaderPlus.log"); }
        }

        public static void WriteError(Exception e)
        {
            lock (sync)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, DateTime.Now.ToString("s") + " " + e + Environment.NewLine);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        /// <summary>Stops in the debugger, when one is attached to a debug build.</summary>
        [Conditional("DEBUG")]
        public static void BreakInDebugMode()
        {
            if (Debugger.IsAttached) Debugger.Break();
        }
    }

    /// <summary>
    /// Where the program may keep user files.
    /// </summary>
    public static class ApplicationDataAndAccesInSystem
    {
        /// <summary>
        /// False for a folder that does not exist or lies under the system's or the programs'
        /// folders.
        /// </summary>
        public static bool CanUseThisDirectoryToSaveUserProjectFile(string filePath)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!Directory.Exists(folder)) return false;
            foreach (Environment.SpecialFolder system in new[] { Environment.SpecialFolder.Windows, Environment.SpecialFolder.System, Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 })
            {
                string protectedFolder = Environment.GetFolderPath(system);
                if (protectedFolder.Length > 0 && folder.StartsWith(protectedFolder, StringComparison.OrdinalIgnoreCase)) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds a control's drawing while its children are swapped.
    /// </summary>
    public static class PaintExtensions
    {
        public static void SuspendPaint(this Control control)
        {
            control.SuspendLayout();
        }

        public static void ResumePaint(this Control control)
        {
            control.ResumeLayout(true);
            control.Invalidate(true);
        }
    }
}
