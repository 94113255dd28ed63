/*
 * Reads and writes pages of a remote disc through SerialAccessCommand, with the disc chosen by the
 * first character of discPath. Here a page is two 132-byte chunks, so it is 264 bytes. ReadPage
 * joins chunk 0 and chunk 1. WritePage splits the data into those two chunks and sends chunk 0
 * first. GetDiscInfo passes the remote page count and page size on through out parameters. The raw
 * area is reported as starting at page 0. The derived DataFlash class overrides both page methods
 * to use eight chunks.
 */
namespace FenleZa.FileSystem.FileSystemSerialAccess
{
    using System;
    using System.Collections.Generic;

    public class FullwypasRaw : IRaw
    {
        protected SerialAccessCommand m_Command = null;

        public FullwypasRaw(SerialAccessCommand command)
        {
            this.m_Command = command;
        }

        public bool GetDiscInfo(string discPath, out uint pageCount, out uint pageSize)
        {
            pageCount = 0;
            pageSize = 0;

            // Only discPath[0] is sent, as the disc label. A null path throws, and so does an
            // empty one.
            var info = this.m_Command.GetDiscInfo(discPath[0]);

            if (info != null)
            {
                pageCount = info.m_PagesCount;
                pageSize = info.m_PageSize;

                return true;
            }

            return false;
        }

        public virtual byte[] ReadPage(string discPath, uint pageNumber)
        {
            // Both chunks must arrive. If either comes back null, the method returns null rather
            // than half a page.
            var data = new List<byte>();
            var page = this.m_Command.GetDiscPageChunk(discPath[0], pageNumber, 0);
            if (page != null)
            {
                data.AddRange(page);
                page = this.m_Command.GetDiscPageChunk(discPath[0], pageNumber, 1);
                if (page != null)
                {
                    data.AddRange(page);
                    return data.ToArray();
                }
            }

            return null;
        }

        public virtual bool WritePage(string discPath, uint pageNumber, byte[] data)
        {
            // data must hold at least 2 × 132 = 264 bytes or Array.Copy throws. Bytes after the
            // first 264 are ignored.
            var page0 = new byte[SerialAccessCommand.ChunkSize];
            var page1 = new byte[SerialAccessCommand.ChunkSize];

            Array.Copy(data, 0, page0, 0, page0.Length);
            Array.Copy(data, page0.Length, page1, 0, page1.Length);

            // Chunk 1 is only sent after chunk 0 succeeds, so a failure on chunk 1 leaves chunk 0
            // already written.
            if (!this.m_Command.SetPageChunk(discPath[0], pageNumber, 0, page0))
            {
                return false;
            }

            if (!this.m_Command.SetPageChunk(discPath[0], pageNumber, 1, page1))
            {
                return false;
            }

            return true;
        }

        public uint GetFirstPageNumberOfRaw(string discPath)
        {
            // Every disc reports its raw pages as starting at page 0.
            return 0;
        }
    }
}
