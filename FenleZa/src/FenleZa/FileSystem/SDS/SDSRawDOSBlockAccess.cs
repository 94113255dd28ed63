/*
 * Reads one 1024-byte raw block from an SDS disc into unmanaged memory and copies it into a
 * managed array. The result is null if the disc cannot be opened, the read reports any other
 * status, or an exception occurs. Writing is left to the base class.
 */
namespace FenleZa.FileSystem.SDS
{
    using System;
    using System.Runtime.InteropServices;
    using FenleZa.FileSystem.DOS;

    public class SDSRawDOSBlockAccess : SDSRaw
    {
        public override byte[] ReadPage(string discPath, uint pageNumber)
        {
            byte[] blockData = null;
            const uint BLOCK_SIZE = 1024;

            IntPtr blockBuffer = IntPtr.Zero;
            if (SDS.OpenDisc(discPath))
            {
                try
                {
                    blockBuffer = Marshal.AllocHGlobal((int)BLOCK_SIZE);

                    DOSStatus dosStatus = (DOSStatus)SDS.readRawBlock(discPath, pageNumber, blockBuffer, BLOCK_SIZE);

                    // A block with a CRC error still returns its bytes, the same as
                    // STATUS_SUCCESS.
                    if (dosStatus == DOSStatus.STATUS_SUCCESS || DOSStatus.STATUS_CRCERROR == dosStatus)
                    {
                        blockData = new byte[BLOCK_SIZE];
                        Marshal.Copy(blockBuffer, blockData, 0, (int)BLOCK_SIZE);
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    // If AllocHGlobal threw, blockBuffer is still IntPtr.Zero here, and
                    // FreeHGlobal does nothing for it.
                    Marshal.FreeHGlobal(blockBuffer);
                }
            }

            return blockData;
        }
    }
}
