/*
 * Declares directory operations on string paths, with a settable root directory, and an enum that
 * tags entries as free, file or directory.
 */
using System;

namespace FenleZa.FileSystem
{
    public enum EntryType
    {
        /// <summary>
        /// Declared first, so it is the value 0 that any unassigned EntryType holds.
        /// </summary>
        ENTRY_FREE,
        ENTRY_FILE,
        ENTRY_DIRECTORY
    }

    public interface IDirectory
    {
        String RootDirectory { get; set; }

        Boolean CreateDirectory(String path);
        Boolean DeleteDirectory(String path);
        Boolean DeleteDirectory(
            String path,
            bool recursive,
            FenleZa.Progress.ProgressCallback progressUpdater);

        Boolean Exists(String path);

        Entry[] GetFileSystemEntries(string path);
            


    }
}
