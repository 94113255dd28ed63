namespace Telbetor
{
    /// <summary>
    /// CRC-16 (polynomial 0xA001 reflected, start 0xFFFF) of the serial frames, low byte first.
    /// </summary>
    public static class Crc
    {
        public static ushort Compute(byte[] data, int offset, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Returns data followed by its two CRC bytes.
        /// </summary>
        public static byte[] Add(byte[] data)
        {
            ushort crc = Compute(data, 0, data.Length);
            byte[] result = new byte[data.Length + 2];
            data.CopyTo(result, 0);
            result[data.Length] = (byte)crc;
            result[data.Length + 1] = (byte)(crc >> 8);
            return result;
        }

        /// <summary>
        /// Checks the last two bytes of data[offset..offset+length) against the CRC of the bytes
        /// before them; returns those bytes, or null when the CRC does not match.
        /// </summary>
        public static byte[] CheckAndTrim(byte[] data, int offset, int length)
        {
            if (data == null || length < 3 || offset + length > data.Length) return null;
            ushort crc = Compute(data, offset, length - 2);
            if (data[offset + length - 2] != (byte)crc || data[offset + length - 1] != (byte)(crc >> 8)) return null;
            byte[] result = new byte[length - 2];
            System.Array.Copy(data, offset, result, 0, length - 2);
            return result;
        }
    }
}
