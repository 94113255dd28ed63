/*
 * Serves 1056-byte pages from a raw DataFlash image file that is loaded into memory in one piece.
 * Writing returns false, and the disc-info and first-page queries throw NotSupportedException.
 */
namespace FenleZa.FileSystem.Windows
{
    using System;
    using System.IO;

    public class PCRawDataFlashPageAccess : IRaw
    {
        private const uint PAGE_SIZE = 1056;
        private const uint PAGES_COUNT = 8192;

        private byte[] m_RawDataFlashImage;

        public PCRawDataFlashPageAccess(string rawImagePath)
        {
            try
            {
                this.m_RawDataFlashImage = File.ReadAllBytes(rawImagePath);
            }
            catch (Exception ex)
            {
            }

            // The file must be exactly 1056 × 8192 = 8,650,752 bytes. A failed file read leaves
            // the array null and ends in the same BadImageFormatException.
            if (this.m_RawDataFlashImage == null || this.m_RawDataFlashImage.Length != PAGE_SIZE * PAGES_COUNT)
            {
                throw new BadImageFormatException("Raw DataFlash not found or in wrong format!");
            }
        }

        public byte[] ReadPage(string discPath, uint pageNumber)
        {
            byte[] data = new byte[PAGE_SIZE];
            try
            {
            // Page n starts at byte n × 1056, and discPath is not used. For a page past the end,
            // Array.Copy throws before copying anything, so an all-zero page is returned. A
            // successful copy is followed by a 100 ms pause.
            Array.Copy(this.m_RawDataFlashImage, pageNumber * PAGE_SIZE, data, 0, PAGE_SIZE);
            System.Threading.Thread.Sleep(100);
        }
            catch (System.Exception ex)
            {
            }
            return data;
        }

        public bool WritePage(string discPath, uint pageNumber, byte[] data)
        {
            return false;
        }

        public bool GetDiscInfo(string discPath, out uint pageCount, out uint pageSize)
        {
            throw new NotSupportedException();
        }

        public uint GetFirstPageNumberOfRaw(string discPath)
        {
            throw new NotSupportedException();
        }
    }
}
