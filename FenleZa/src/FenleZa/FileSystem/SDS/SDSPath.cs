/*
 * Gives the forward slash as the separator for SDS paths.
 */
using FenleZa.FileSystem.DOS;

namespace FenleZa.FileSystem.SDS
{
    public class SDSPath
    {
        static public string GetPathSeparator()
        {
            return "/";
        }
    }
}
