/*
 * Reads and writes 1056-byte dataflash pages of an SDS disc through unmanaged buffers. Each call
 * opens the disc, allocates a page-sized buffer, calls the native read or write, and frees the
 * buffer in finally. A read returns null, and a write false, when the disc cannot be opened, the
 * status is neither success nor CRC error, or an exception is thrown.
 */
namespace FenleZa.FileSystem.SDS
{
    using System;
    using System.Runtime.InteropServices;
    using FenleZa.FileSystem.DOS;

    public class SDSRawDataflashPageAccess : SDSRaw
    {
        public override byte[] ReadPage(string discPath, uint pageNumber)
        {
            // pageData stays null unless the status check below passes.
            byte[] pageData = null;
            const uint PAGE_SIZE = 1056;

            IntPtr readBuffer = IntPtr.Zero;
            if (SDS.OpenDisc(discPath))
            {
                try
                {
                    readBuffer = Marshal.AllocHGlobal((int)PAGE_SIZE);

                    // Unlike readRawBlock, no buffer length is passed here; PAGE_SIZE sets both
                    // the allocation and the copy.
                    DOSStatus dosStatus = (DOSStatus)SDS.readRawPage(discPath, pageNumber, readBuffer);

                    // A page with a CRC error still counts as read and its bytes are returned.
                    if (dosStatus == DOSStatus.STATUS_SUCCESS || DOSStatus.STATUS_CRCERROR == dosStatus)
                    {
                        pageData = new byte[PAGE_SIZE];
                        Marshal.Copy(readBuffer, pageData, 0, (int)PAGE_SIZE);
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    Marshal.FreeHGlobal(readBuffer);
                }
            }

            return pageData;
        }

        public override bool WritePage(string discPath, uint pageNumber, byte[] data)
        {
            const uint PAGE_SIZE = 1056;

            IntPtr pageData = IntPtr.Zero;
            if (SDS.OpenDisc(discPath))
            {
                try
                {
                    pageData = Marshal.AllocHGlobal((int)PAGE_SIZE);
                    // data is copied whole into a 1056-byte buffer, so a longer array overruns it.
                    Marshal.Copy(data, 0, pageData, data.Length);
                    DOSStatus dosStatus = (DOSStatus)SDS.writeRawPage(discPath, pageNumber, pageData);

                    // A CRC error status also counts as a successful write.
                    if (dosStatus == DOSStatus.STATUS_SUCCESS || DOSStatus.STATUS_CRCERROR == dosStatus)
                    {
                        // Returning from inside try still runs the finally block, so the buffer is
                        // freed on success as well.
                        return true;
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    Marshal.FreeHGlobal(pageData);
                }
            }

            // Reached when the disc cannot be opened, the status is not accepted, or an exception
            // was caught.
            return false;
        }
    }
}
