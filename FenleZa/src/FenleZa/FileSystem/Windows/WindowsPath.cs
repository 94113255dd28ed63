/*
 * Returns the host platform's directory separator character as a string.
 */
using System.IO;
using FenleZa.FileSystem.DOS;

namespace FenleZa.FileSystem.Windows
{
    public class WindowsPath
    {
        static public string GetPathSeparator()
        {
            return Path.DirectorySeparatorChar.ToString();
        }
    }
}
