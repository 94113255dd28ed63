using System;
using FenleZa.Fullwypas;

namespace FenleZa.Fullwypas.CharacterConversion
{
    /// <summary>
    /// Converter for the device strings of one 9-bit character set (Character9bit_v1 or _v2).
    /// </summary>
    public class StringConverter : SOSStringConverter
    {
        public StringConverter(Type enumType)
        {
            m_EnumType = enumType;
        }
    }
}
