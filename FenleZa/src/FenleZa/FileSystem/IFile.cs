/*
 * Declares file operations keyed by path: creation with a permission, deletion, reading and
 * setting the permission, and whole-file or offset-based reads and writes, most of them with an
 * overload that also takes a progress callback.
 */
using System;
using FenleZa.Fullwypas.CharacterConversion;

namespace FenleZa.FileSystem
{
    public enum Permission
    {
        /// <summary>
        /// The members are distinct bits, so PERM_READ | PERM_WRITE gives 0x03, a value with no
        /// named member.
        /// </summary>
        PERM_READ = 0x01,
        PERM_WRITE = 0x02
    }

    public interface IFile
    {
        Boolean Create(string path, Permission filePermission);

        Boolean Delete(string path, FenleZa.Progress.ProgressCallback progressUpdater);
        Boolean Delete(string path);

        Boolean Exists(string path);

        Permission GetPermission(string path);
        void SetPermission(string path, Permission filePermission);

        byte[] ReadAllBytes(string path);
        byte[] ReadAllBytes(string path, FenleZa.Progress.ProgressCallback progressUpdater);

        /// <summary>
        /// Seek and BytesToRead are unsigned, so negative positions or counts cannot be passed.
        /// </summary>
        byte[] ReadBytes(string path, UInt32 Seek, UInt32 BytesToRead);
        byte[] ReadBytes(string path, UInt32 Seek, UInt32 BytesToRead, FenleZa.Progress.ProgressCallback progressUpdater);

        bool WriteAllBytes(string path, byte[] data);
        bool WriteAllBytes(string path, byte[] data, FenleZa.Progress.ProgressCallback progressUpdater);

        bool WriteBytes(string path, byte[] data, UInt32 Seek);
        bool WriteBytes(string path, byte[] data, UInt32 Seek, FenleZa.Progress.ProgressCallback progressUpdater);

        string DirectoryPathSeparator { get; }
    }
}
