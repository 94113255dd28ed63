/*
 * Declares platform-invoke entry points into the native SDS library for opening a disc, reading
 * its geometry, raw page and block access, whole-image upload and download, and writing, removing,
 * querying and reading entries by path. Buffers are passed as IntPtr, so callers allocate, size
 * and free the unmanaged memory themselves.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace FenleZa.FileSystem.SDS
{
    /// <summary>
    /// Calls into the native SDS library (libSDS) that reaches a meter's storage. Status results
    /// are DOSStatus codes; upload and download return 1 on success.
    /// </summary>
    public static class SDS
    {
        /// <summary>
        /// Every entry point below binds to this one library name.
        /// </summary>
        private const string Library = "SDS";

        /// <summary>
        /// CharSet.Ansi sends paths as single-byte ANSI strings, and I1 reads the native result as
        /// a one-byte bool rather than the default four-byte BOOL.
        /// </summary>
        [DllImport(Library, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool OpenDisc(string path);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte diskInfo(string discPath, out uint pageCount, out uint pageSize);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte firstRawPageNumber(string discPath, out uint firstRawPageNumber);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte readRawBlock(string discPath, uint blockNumber, IntPtr buffer, uint bufferSize);

        /// <summary>
        /// No length is passed, so the buffer must already be large enough for whatever the library
        /// writes into it.
        /// </summary>
        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte readRawPage(string discPath, uint pageNumber, IntPtr buffer);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte writeRawPage(string discPath, uint pageNumber, IntPtr buffer);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte upload(string path, IntPtr buffer, out uint imageSize);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte download(string path, IntPtr buffer, uint imageSize);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte writeEntry(string path, IntPtr data, uint length);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte removeEntry(string path);

        /// <summary>
        /// The StringBuilder must have enough capacity before the call, because the marshaller
        /// passes a buffer of that capacity for the native side to fill.
        /// </summary>
        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte getEntry(string path, StringBuilder name, out byte attributes, out byte fileSystemType, out uint size);

        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern byte readEntry(string path, IntPtr buffer, uint offset, uint length);

        /// <summary>
        /// The delegate is handed to native code, so it must stay referenced on the managed side
        /// for as long as the library may call it; otherwise the garbage collector can reclaim it.
        /// </summary>
        [DllImport(Library)]
        public static extern void setProgressCallback(FenleZa.Progress.ProgressCallback callback);
    }
}
