/*
 * Moves a disk image between a managed byte array and the native SDS upload and download
 * functions, using a temporary unmanaged buffer for each transfer.
 */
using System;
using System.Runtime.InteropServices;

namespace FenleZa.FileSystem.SDS
{
    static public class SDSDiskImage
    {
        static public bool Upload(string path, out byte[] data, uint imageSize)
        {
            data = null;
            IntPtr emptyBuffer = IntPtr.Zero;
            // The first call passes a zero buffer to learn the image size. The second call fills a
            // buffer of that size, which is freed in finally whether or not that call succeeds.
            // The incoming imageSize value is overwritten by the first call.
            if (SDS.upload(path, emptyBuffer, out imageSize) == 1)
            {
                if (imageSize > 0)
                {
                    IntPtr imageBuffer = Marshal.AllocHGlobal((int)imageSize);
                    try
                    {
                        if (SDS.upload(path, imageBuffer, out imageSize) == 1)
                        {
                            data = new byte[imageSize];
                            Marshal.Copy(imageBuffer, data, 0, (int)imageSize);
                            return true;
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(imageBuffer);
                    }
                }
            }

            return false;
        }

        static public bool Download(string path, byte[] data)
        {
            // The data is copied into an unmanaged buffer of the same length, and that buffer is
            // freed after the native call. A return value of 1 means success.
            IntPtr imageBuffer = Marshal.AllocHGlobal(data.Length);
            try
            {
                Marshal.Copy(data, 0, imageBuffer, data.Length);

                return SDS.download(path, imageBuffer, (uint)data.Length) == 1;
            }
            finally
            {
                Marshal.FreeHGlobal(imageBuffer);
            }
        }
    }
}
