namespace FenleZa.FileSystem.FileSystemSerialAccess
{
    /// <summary>
    /// What the device announces before a file transfer: the bytes it will send and in how many
    /// chunks.
    /// </summary>
    public class FileChunkSpecs
    {
        public uint m_FileSize;
        public int m_ChunksCount;

        public FileChunkSpecs(uint fileSize, ushort chunksCount)
        {
            m_FileSize = fileSize;
            m_ChunksCount = chunksCount;
        }
    }
}
