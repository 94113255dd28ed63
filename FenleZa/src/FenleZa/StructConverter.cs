using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace FenleZa
{
    /// <summary>
    /// Helper class for converting buffers into structs.
    /// </summary>
    public class StructConverter
    {
        /// <summary>
        /// Converts bytes to struct.
        /// </summary>
        /// <typeparam name="T">Type of struct.</typeparam>
        /// <param name="bytes">Source bytes.</param>
        /// <returns>Struct.</returns>
        public static T BytesToStruct<T>(Byte[] bytes) where T: struct
        {
            return BytesToStruct<T>(bytes, 0);
        }

        /// <summary>
        /// Converts bytes to struct.
        /// </summary>
        /// <typeparam name="T">Type of struct.</typeparam>
        /// <param name="bytes">Source bytes.</param>
        /// <param name="sourceIndex">Index to start reading from source array.</param>
        /// <returns>Struct.</returns>
        public static T BytesToStruct<T>(Byte[] bytes, int sourceIndex) where T : struct
        {
            T theStruct = new T();
            int size = Marshal.SizeOf(typeof(T));
            // When the buffer is shorter than the struct, a default struct is returned instead of
            // throwing.
            if (bytes.Length >= size)
            {
                Byte[] byteArray = new Byte[size];
                // The slice is copied into its own array so it can be pinned and read from offset
                // zero.
                Array.Copy(bytes, sourceIndex, byteArray, 0, byteArray.Length);
                // Pinned so the GC cannot move the array while its address is in use; the finally
                // always frees the handle.
                GCHandle gch = GCHandle.Alloc(byteArray, GCHandleType.Pinned);
                try
                {
                    theStruct = (T)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(T));
                }
                finally
                {
                    gch.Free();
                }
            }
            return theStruct;
        }

        /// <summary>
        /// Converts bytes to structs in collection.
        /// </summary>
        /// <typeparam name="T">Type of collection.</typeparam>
        /// <typeparam name="U">Type of struct.</typeparam>
        /// <param name="collection">Collection for structs.</param>
        /// <param name="bytes">Source bytes.</param>
        /// <remarks>Conversion starts from index 0.</remarks>
        public static void BytesToStruct<T, U>(T collection, Byte[] bytes)
            where T : System.Collections.Generic.ICollection<U>
            where U : struct
        {
            if (collection != null)
            {
                int size = Marshal.SizeOf(typeof(U));
                if (bytes.Length >= size)
                {
                    // Trailing bytes that do not fill a whole struct are dropped. Example: 10
                    // bytes with size 4 gives 2 structs.
                    int structCount = bytes.Length / size;
                    for (int i = 0; i < structCount; i++)
                    {
                        collection.Add(BytesToStruct<U>(bytes, i * size));
                    }
                }
            }
        }

        /// <summary>
        /// Converts bytes to struct.
        /// </summary>
        /// <typeparam name="T">Type of struct.</typeparam>
        /// <param name="reader">Binary reader.</param>
        /// <returns>Struct.</returns>
        public static T BytesToStruct<T>(BinaryReader reader) where T : struct
        {
            // ReadBytes can return fewer bytes at end of stream, which then yields a default
            // struct.
            Byte[] bytes = reader.ReadBytes(
                Marshal.SizeOf(typeof(T)) );
            return BytesToStruct<T>(bytes);
        }

        /// <summary>
        /// Converts struct to bytes array.
        /// </summary>
        /// <typeparam name="T">Type of struct.</typeparam>
        /// <param name="data">Data to convert.</param>
        /// <returns>Struct converted to array.</returns>
        public static Byte[] StructToBytes<T>(T data) where T : struct
        {
            Byte[] bytes = new Byte[Marshal.SizeOf(data)];
            GCHandle gch = GCHandle.Alloc(
                bytes, GCHandleType.Pinned);
            try
            {
                // fDeleteOld is false because the target is a fresh managed buffer with nothing to
                // free.
                Marshal.StructureToPtr(
                    data, gch.AddrOfPinnedObject(), false);
            }
            finally
            {
                gch.Free();
            }

            return bytes;
        }

        /// <summary>
        /// Converts struct to bytes array and writes it to stream.
        /// </summary>
        /// <typeparam name="T">Type of struct.</typeparam>
        /// <param name="data">Data to convert.</param>
        /// <param name="writer">Binary writer.</param>
        public static void StructToBytes<T>(T data, BinaryWriter writer) where T : struct
        {
            Byte[] bytes = StructToBytes<T>(data);
            if (bytes != null && bytes.Length > 0)
            {
                writer.Write(bytes);
            }
        }
    }
}
