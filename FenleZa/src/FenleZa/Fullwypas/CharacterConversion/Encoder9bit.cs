using System;
using System.Collections;
using System.Collections.Generic;

namespace FenleZa.Fullwypas.CharacterConversion
{
    /// <summary>
    /// The inverse of Decoder9bit.GetChars: each char becomes the 9-bit code whose decoded char it
    /// is, packed least significant bit first; the rest of the output is NULL codes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Encoder9bit
    {
        private Dictionary<char, ushort> m_UnicodeTo9bit = new Dictionary<char, ushort>();

        public Encoder9bit(Type enumType)
        {
            Decoder9bit decoder = new Decoder9bit(enumType);
            foreach (ushort code in Enum.GetValues(enumType))
            {
                string name = Enum.GetName(enumType, code);
                // Control codes and markers also decode to a space; the plain characters win.
                if (name == "NULL" || name.StartsWith("TELBETOR_")) continue;
                char[] decoded = decoder.GetChars(new byte[] { (byte)code, (byte)(code >> 8) });
                if (decoded.Length == 1 && !m_UnicodeTo9bit.ContainsKey(decoded[0]))
                    m_UnicodeTo9bit.Add(decoded[0], code);
            }
        }

        /// <summary>
        /// Returns exactly length bytes; chars that do not fit or have no code are dropped or
        /// become a space.
        /// </summary>
        public byte[] GetBytes(char[] chars, int length)
        {
            bool[] buffer = new bool[length * 8];
            int count = Math.Min(chars.Length, Decoder9bit.GetCharCount(length));
            for (int i = 0; i < count; i++)
            {
                ushort code;
                if (!m_UnicodeTo9bit.TryGetValue(chars[i], out code)) m_UnicodeTo9bit.TryGetValue(' ', out code);
                for (int bit = 0; bit < 9; bit++)
                    buffer[i * 9 + bit] = ((code >> bit) & 1) != 0;
            }
            byte[] bytes = new byte[length];
            new BitArray(buffer).CopyTo(bytes, 0);
            return bytes;
        }
    }
}
