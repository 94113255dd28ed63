/*
 * Widens the page handled by FullwypasRaw to eight 132-byte chunks, which gives 1056 bytes per
 * page. The eight chunks travel in order through the same SerialAccessCommand. Any missing or
 * failing chunk gives null on read and false on write. It also passes through the remote epoch
 * query.
 */
namespace FenleZa.FileSystem.FileSystemSerialAccess
{
    using System;
    using System.Collections.Generic;

    public class FullwypasRawDataFlashPageAccess : FullwypasRaw
    {
        public FullwypasRawDataFlashPageAccess(SerialAccessCommand command)
            : base(command)
        {
        }

        public ushort GetEpoch()
        {
            return this.m_Command.GetEpoch();
        }

        public override byte[] ReadPage(string discPath, uint pageNumber)
        {
            var data = new List<byte>();
            try
            {
            // Chunks 0 to 7 are read in order and appended. The first missing chunk abandons the
            // whole page.
            for (uint i = 0; i < 8; i++)
            {
                byte[] chunk = this.m_Command.GetDiscPageChunk(discPath[0], pageNumber, i);
                if (chunk != null)
                {
                    data.AddRange(chunk);
                }
                else
                {
                    return null;
                }
            }
        }
            catch (System.Exception ex)
            {
                // A chunk that fails with an exception fails the page, like one that is missing.
                return null;
            }
            return data.ToArray();
        }

        public override bool WritePage(string discPath, uint pageNumber, byte[] data)
        {
            var dataList = new List<byte>(data);
            try
            {
            for (uint i = 0; i < 8; i++)
            {
                // Chunk i takes bytes i×132 to i×132+131 of data. An array shorter than 1056 bytes
                // makes GetRange throw, and that ends in false. Chunks sent before a failure stay
                // written.
                var chunk = dataList.GetRange((int)i * SerialAccessCommand.ChunkSize, SerialAccessCommand.ChunkSize).ToArray();
                if (!this.m_Command.SetPageChunk(discPath[0], pageNumber, i, chunk))
                {
                    return false;
                }
            }

            return true;
        }
            catch (System.Exception ex)
            {
            }
            return false;
        }
    }
}
