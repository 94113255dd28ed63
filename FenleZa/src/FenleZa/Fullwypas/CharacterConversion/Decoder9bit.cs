/*
 * Decodes a packed stream of 9-bit codes into a char array by way of enum member names. The
 * constructor stores an enum type and fills a name-to-char table for it. GetChars then cuts the
 * input bits into 9-bit groups, turns each group into a number, asks the enum for the member name
 * with that number, and maps the name through the table. The enum decides which name a number
 * gets, and the table decides which char that name becomes, so the two must agree name for name.
 * GetCharCount gives the number of whole codes in an input, which is an upper bound on the length
 * GetChars returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FenleZa.Fullwypas.CharacterConversion
{
    /// <summary>
    /// Kept out of COM so that only .NET callers can create the decoder.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Decoder9bit
    {
        /// <summary>
        /// The enum type whose member names GetChars uses for lookup. It is set only in the
        /// constructor.
        /// </summary>
        private Type    m_EnumType;

        /// <summary>
        /// Only Character9bit_v1 and Character9bit_v2 fill the table. For any other enum type the
        /// table stays empty, and GetChars then throws on the first code that has a name other than
        /// "NULL". A null enumType throws when Equals is called on it.
        /// </summary>
        public Decoder9bit(Type enumType)
        {
            // Stored before either table is loaded, and read by every GetChars call through
            // Enum.GetName. A Type that is not an enum passes the constructor unchanged and fails
            // later, when GetChars calls GetName and it throws ArgumentException.
            m_EnumType = enumType;

            // Both checks are independent ifs, but a Type equals at most one of the two, so at
            // most one table is loaded. Loading both would throw from Hashtable.Add on the first
            // shared key.
            if (enumType.Equals(typeof(Character9bit_v1)))
            {
                // Runs inside the constructor, so the table is full before any GetChars call can
                // reach it. An exception from Hashtable.Add, such as a duplicate key, leaves the
                // constructor, and no decoder instance is returned.
                InitHashtable_v1();
            }
            // Checked after the v1 branch. Because a Type equals at most one of the two enum
            // types, reaching this branch means the table is still empty when InitHashtable_v2
            // starts adding.
            if (enumType.Equals(typeof(Character9bit_v2)))
            {
                // Loads the v2 names into the same table field that v1 would have used. Decoding
                // code does not know which version was loaded; it only follows the keys that are
                // present.
                InitHashtable_v2();
            }
        }

        #region Decode

        /// <summary>
        /// Returns how many whole 9-bit codes fit in the array, not how many chars GetChars will
        /// return. GetChars stops earlier when it meets a "NULL" code.
        /// </summary>
        public static int GetCharCount(byte[] bytes)
        {
            // A null array throws here. An empty array is allowed and gives 0.
            ValidateBytesParameter(bytes);

            // Only the length matters after validation; the byte values are never read. Example: a
            // 5-byte array gives 40 bits, and 40 / 9 = 4 whole codes with 4 bits left over.
            return GetCharCount(bytes.Length);
        }

        /// <summary>
        /// Whole 9-bit codes that fit in a byte count, rounded down. 9 bytes are 72 bits, which
        /// gives 8 codes. 10 bytes are 80 bits, which still gives 8 codes, and the 8 spare bits are
        /// never read. length must not exceed int.MaxValue / 8, or the product no longer fits in an
        /// int.
        /// </summary>
        public static int GetCharCount(int length)
        {
            // Bits available in the input.
            int bitLength = length * 8;

            // Integer division drops any tail shorter than 9 bits.
            return bitLength / 9;
        }

        /// <summary>
        /// Decodes codes in stream order until a "NULL" code or the last whole code. Codes with no
        /// enum name become a space. Named codes are mapped through the table, so every name the
        /// enum can produce must be a key there.
        /// </summary>
        public char[] GetChars(byte[] bytes)
        {
            // Null is rejected. An empty array yields an empty char array.
            ValidateBytesParameter(bytes);

            // Upper bound on the loop. It counts only whole 9-bit groups, so a trailing partial
            // group is ignored.
            int charCount = GetCharCount(bytes);

            // One bool per input bit. BitArray lays the bits out byte by byte, least significant
            // bit first: buffer[0] is bit 0 of bytes[0], and buffer[8] is bit 0 of bytes[1].
            bool[] buffer = new bool[bytes.Length * 8];

            // After this copy, code i occupies buffer[i*9] through buffer[i*9+8]. Codes may cross
            // byte boundaries. Code 0 takes all of byte 0 plus bit 0 of byte 1.
            new BitArray(bytes).CopyTo(buffer, 0);

            // A list is used because the output length is known only after the loop, when a "NULL"
            // code may have ended it before charCount was reached.
            List<char> charList = new List<char>();

            // Each pass handles code i at bit offset i*9. Example: 3 input bytes give 24 bits and
            // charCount 2; code 0 reads bits 0 to 8, code 1 reads bits 9 to 17, and bits 18 to 23
            // are ignored. With 1 byte, charCount is 0, so the loop never runs and an empty array
            // comes back.
            for (int i = 0; i < charCount; i++)
            {
                // Fresh 9 bits for each code, so nothing carries over from the previous code.
                bool[] bits = new bool[9];

                // The offset i*9 plus 9 stays within the buffer, because charCount was computed as
                // floor(bits / 9).
                Array.Copy(buffer, (i * 9), bits, 0, 9);

                // Two bytes are needed to hold 9 bits. The 7 unused high bits of the second byte
                // stay zero.
                byte[] codeBytes = new byte[2];
                // Packs the 9 bits back least significant first. The first bit of the group
                // becomes value bit 0, and the ninth becomes value bit 8, which is worth 256.
                // Example: bytes {0x03, 0x01} give code 0 = 3 + 256 = 259.
                new BitArray(bits).CopyTo(codeBytes, 0);

                // BitConverter reads the two bytes in the machine's byte order. On little-endian
                // hardware the value is codeBytes[0] + codeBytes[1] * 256, in the range 0 to 511. GetName
                // returns null when no member has that value.
                string sChar = Enum.GetName(m_EnumType, BitConverter.ToUInt16(codeBytes, 0));

                // A value with no enum member falls to the else branch and is shown as a space
                // rather than being dropped, so the output keeps its positions.
                if ((sChar != null) && (sChar != string.Empty))
                {
                    // "NULL" ends the text. It is not added to the output, and every code after it
                    // is ignored even if more whole codes remain. The check runs before the table
                    // lookup, so "NULL" does not depend on the table.
                    if (sChar == "NULL") break;
                    // Hashtable returns null for a key it does not hold, and unboxing null to char
                    // throws. A name that exists in the enum but is missing from the table
                    // therefore aborts the whole decode.
                    char outChar = (char)m_9bitToUnicodeHashtable[sChar];

                    // Adds exactly one char for this code, because each table value is a single
                    // char. Several names map to the same char, so the output can be shorter in
                    // meaning than the input even when it has the same length.
                    charList.Add(outChar);
                }
                else
                {
                    // Keeps one output char per unnamed code.
                    charList.Add(' ');
                }
            }

            // The length is the number of codes before the first "NULL", or all whole codes if no
            // "NULL" appears. It can be less than GetCharCount.
            return charList.ToArray();
        }
        #endregion

        /// <summary>
        /// Only null is rejected. Length and content are not checked, so short or empty arrays
        /// pass.
        /// </summary>
        protected static void ValidateBytesParameter(byte[] bytes)
        {
            // An empty array is not null, so it passes here, and both public entry points then
            // give a zero result instead of throwing.
            if (bytes == null)
            {
                // Both GetCharCount(byte[]) and GetChars call this check first, so a null input
                // throws before any count or bit work starts, and the message names the "bytes"
                // parameter in either case.
                throw new ArgumentNullException("bytes",
                "Cannot use 'bytes' beacuse its value is null.");
            }
        }

        /// <summary>
        /// Maps enum member names to output chars. It is filled once by the constructor. Lookup is
        /// by name, so the order of Add calls has no effect on decoding.
        /// </summary>
        System.Collections.Hashtable m_9bitToUnicodeHashtable = new System.Collections.Hashtable();

        /// <summary>
        /// Table for Character9bit_v1. Hashtable.Add throws on a duplicate key, so calling this a
        /// second time on the same instance, or after InitHashtable_v2, throws. Every key must
        /// exactly match a member name of the v1 enum, including the double underscores.
        /// </summary>
        public void InitHashtable_v1()
        {
            // "NULL" is tested and stops GetChars before this entry is ever read.
            m_9bitToUnicodeHashtable.Add("NULL",' ');
            // Codes with no printable counterpart, such as font changes, line ends, pictures,
            // subscripts and markers, map to a space. This keeps one output char per code.
            m_9bitToUnicodeHashtable.Add("TELBETOR_FONT_CHANGE",' ');
            // Because a line end becomes a space, the decoded text carries no line breaks. A
            // caller cannot split the result into lines by searching for newline chars.
            m_9bitToUnicodeHashtable.Add("TELBETOR_END_OF_LINE",' ');
            // A picture code takes one output position as a space. Nothing about the picture
            // survives decoding.
            m_9bitToUnicodeHashtable.Add("TELBETOR_PICTURE",' ');
            // Unlike the control entries above it, this code keeps a visible symbol in the output.
            m_9bitToUnicodeHashtable.Add("BLACK_VERTICAL_RECTANGLE", '▮');
            // Each accented letter maps to one precomposed char, not a base letter followed by a
            // combining mark. That keeps one output char per code, so output positions line up
            // with code positions.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_ACUTE", 'Á');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_DIAERESIS", 'Ä');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_OGONEK", 'Ą');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_RING_ABOVE", 'Å');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C_WITH_ACUTE", 'Ć');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C_WITH_CARON", 'Č');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C_WITH_CEDILLA", 'Ç');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_D_WITH_CARON", 'Ď');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E_WITH_ACUTE", 'É');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E_WITH_CARON", 'Ě');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E_WITH_OGONEK", 'Ę');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_G_WITH_BREVE", 'Ğ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I_WITH_ACUTE", 'Í');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I_WITH_DOT_ABOVE", 'İ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_L_WITH_STROKE", 'Ł');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N_WITH_ACUTE", 'Ń');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N_WITH_CARON", 'Ň');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N_WITH_TILDE", 'Ñ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_O_WITH_ACUTE", 'Ó');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_O_WITH_DIAERESIS", 'Ö');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U_WITH_ACUTE", 'Ú');
            // R with caron sits after U with acute, out of alphabetical order. Lookup is by key,
            // so its place in this list changes nothing.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_R_WITH_CARON", 'Ř');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_ACUTE", 'Ś');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_CARON", 'Š');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_CEDILLA", 'Ş');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_T_WITH_CARON", 'Ť');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U_WITH_DIAERESIS", 'Ü');
            // A real space decodes to the same ' ' as every blanked control code. After decoding,
            // a true space cannot be told apart from a font change, line end or subscript.
            m_9bitToUnicodeHashtable.Add("SPACE",' ');
            // From here through TILDE the punctuation, digits and Latin letters map to their plain
            // ASCII chars of the same name.
            m_9bitToUnicodeHashtable.Add("EXCLAMATION_MARK",'!');
            // The quotation mark and the apostrophe on the next lines are written as escaped char
            // literals, and each still stands for one char.
            m_9bitToUnicodeHashtable.Add("QUOTATION_MARK",'\"');
            m_9bitToUnicodeHashtable.Add("NUMBER_SIGN",'#');
            m_9bitToUnicodeHashtable.Add("DOLLAR_SIGN",'$');
            m_9bitToUnicodeHashtable.Add("PERCENT_SIGN",'%');
            m_9bitToUnicodeHashtable.Add("AMPERSAND",'&');
            m_9bitToUnicodeHashtable.Add("APOSTROPHE",'\'');
            m_9bitToUnicodeHashtable.Add("LEFT_PARENTHESIS",'(');
            m_9bitToUnicodeHashtable.Add("RIGHT_PARENTHESIS",')');
            m_9bitToUnicodeHashtable.Add("ASTERISK",'*');
            m_9bitToUnicodeHashtable.Add("PLUS_SIGN",'+');
            m_9bitToUnicodeHashtable.Add("COMMA",',');
            // This maps to the ASCII hyphen-minus char, not to any of the separate Unicode dash
            // chars.
            m_9bitToUnicodeHashtable.Add("HYPHEN__MINUS", '-');
            m_9bitToUnicodeHashtable.Add("FULL_STOP",'.');
            m_9bitToUnicodeHashtable.Add("SOLIDUS",'/');
            // Digit codes decode to ASCII '0' to '9'. Example: codes named DIGIT_FOUR then
            // DIGIT_TWO decode to "42", which int.Parse accepts.
            m_9bitToUnicodeHashtable.Add("DIGIT_ZERO",'0');
            m_9bitToUnicodeHashtable.Add("DIGIT_ONE",'1');
            m_9bitToUnicodeHashtable.Add("DIGIT_TWO",'2');
            m_9bitToUnicodeHashtable.Add("DIGIT_THREE",'3');
            m_9bitToUnicodeHashtable.Add("DIGIT_FOUR",'4');
            m_9bitToUnicodeHashtable.Add("DIGIT_FIVE",'5');
            m_9bitToUnicodeHashtable.Add("DIGIT_SIX",'6');
            m_9bitToUnicodeHashtable.Add("DIGIT_SEVEN",'7');
            m_9bitToUnicodeHashtable.Add("DIGIT_EIGHT",'8');
            m_9bitToUnicodeHashtable.Add("DIGIT_NINE",'9');
            m_9bitToUnicodeHashtable.Add("COLON",':');
            m_9bitToUnicodeHashtable.Add("SEMICOLON",';');
            // This name and GREATER__THAN_SIGN below use a double underscore where a hyphen
            // appears in the character's usual name.
            m_9bitToUnicodeHashtable.Add("LESS__THAN_SIGN", '<');
            m_9bitToUnicodeHashtable.Add("EQUALS_SIGN",'=');
            m_9bitToUnicodeHashtable.Add("GREATER__THAN_SIGN", '>');
            m_9bitToUnicodeHashtable.Add("QUESTION_MARK",'?');
            m_9bitToUnicodeHashtable.Add("COMMERCIAL_AT",'@');
            // Capital A to Z map to the ASCII capitals in order. The Greek and Cyrillic capitals
            // that look like these letters appear later as different chars.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A",'A');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_B",'B');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C",'C');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_D",'D');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E",'E');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_F",'F');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_G",'G');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_H",'H');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I",'I');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_J",'J');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_K",'K');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_L",'L');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_M",'M');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N",'N');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_O",'O');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_P",'P');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Q",'Q');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_R",'R');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S",'S');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_T",'T');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U",'U');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_V",'V');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_W",'W');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_X",'X');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Y",'Y');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z",'Z');
            m_9bitToUnicodeHashtable.Add("LEFT_SQUARE_BRACKET", '[');
            // The escaped literal is a single backslash char.
            m_9bitToUnicodeHashtable.Add("REVERSE_SOLIDUS", '\\');
            m_9bitToUnicodeHashtable.Add("RIGHT_SQUARE_BRACKET", ']');
            m_9bitToUnicodeHashtable.Add("CIRCUMFLEX_ACCENT",'^');
            m_9bitToUnicodeHashtable.Add("LOW_LINE",'_');
            m_9bitToUnicodeHashtable.Add("GRAVE_ACCENT",'`');
            // Small a to z map to the ASCII small letters. Their accented forms appear further
            // down as separate keys.
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A",'a');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_B",'b');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C",'c');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_D",'d');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E",'e');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_F",'f');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_G",'g');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_H",'h');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_I",'i');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_J",'j');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_K",'k');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_L",'l');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_M",'m');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N",'n');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_O",'o');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_P",'p');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Q",'q');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_R",'r');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S",'s');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_T",'t');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U",'u');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_V",'v');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_W",'w');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_X",'x');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Y",'y');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z",'z');
            m_9bitToUnicodeHashtable.Add("LEFT_CURLY_BRACKET",'{');
            m_9bitToUnicodeHashtable.Add("VERTICAL_LINE",'|');
            m_9bitToUnicodeHashtable.Add("RIGHT_CURLY_BRACKET",'}');
            m_9bitToUnicodeHashtable.Add("TILDE",'~');
            // The accented Latin list picks up again here after the ASCII block. A key's position
            // in the list has no effect, only its spelling.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U_WITH_RING_ABOVE", 'Ů');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Y_WITH_ACUTE", 'Ý');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z_WITH_ACUTE", 'Ź');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z_WITH_CARON", 'Ž');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z_WITH_DOT_ABOVE", 'Ż');
            // Small accented letters mirror the capitals above them. Each one is its own key, so a
            // name that exists only as a capital in the enum still decodes correctly.
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_ACUTE", 'á');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_DIAERESIS", 'ä');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_OGONEK", 'ą');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_RING_ABOVE", 'å');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C_WITH_ACUTE", 'ć');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C_WITH_CARON", 'č');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C_WITH_CEDILLA", 'ç');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_D_WITH_CARON", 'ď');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E_WITH_ACUTE", 'é');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E_WITH_CARON", 'ě');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E_WITH_OGONEK", 'ę');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_G_WITH_BREVE", 'ğ');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_I_WITH_ACUTE", 'í');
            // The dotless small i decodes to its own char, distinct from 'i'. It has no capital
            // counterpart in this list other than the plain 'I'.
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_DOTLESS_I", 'ı');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_L_WITH_STROKE", 'ł');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N_WITH_ACUTE", 'ń');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N_WITH_CARON", 'ň');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N_WITH_TILDE", 'ñ');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_O_WITH_ACUTE", 'ó');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_O_WITH_DIAERESIS", 'ö');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_R_WITH_CARON", 'ř');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_ACUTE", 'ś');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_CARON", 'š');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_CEDILLA", 'ş');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_T_WITH_CARON", 'ť');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U_WITH_ACUTE", 'ú');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U_WITH_DIAERESIS", 'ü');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U_WITH_RING_ABOVE", 'ů');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Y_WITH_ACUTE", 'ý');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z_WITH_ACUTE", 'ź');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z_WITH_CARON", 'ž');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z_WITH_DOT_ABOVE", 'ż');
            // The inverted exclamation and question marks keep their own chars and are not folded
            // into '!' or '?'.
            m_9bitToUnicodeHashtable.Add("INVERTED_EXCLAMATION_MARK", '¡');
            m_9bitToUnicodeHashtable.Add("INVERTED_QUESTION_MARK", '¿');
            // These three graphic codes become spaces even though they have names, so nothing
            // shows where they stood.
            m_9bitToUnicodeHashtable.Add("TELBETOR_DIVIDER_SIGN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_GRAPHIC_FOR_CARRIAGE_RETURN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_GRAPHIC_FOR_BACKSPACE",' ');
            // The telephone, pointer and triangle codes keep visible symbols.
            m_9bitToUnicodeHashtable.Add("BLACK_TELEPHONE", '☎');
            m_9bitToUnicodeHashtable.Add("BLACK_RIGHT__POINTING_POINTER", '►');
            m_9bitToUnicodeHashtable.Add("BLACK_LEFT__POINTING_POINTER", '◄');
            m_9bitToUnicodeHashtable.Add("BLACK_UP__POINTING_TRIANGLE", '▲');
            m_9bitToUnicodeHashtable.Add("BLACK_DOWN__POINTING_TRIANGLE", '▼');
            // The degree sign here and the masculine ordinal indicator near the end of the list
            // are two separate chars that look alike.
            m_9bitToUnicodeHashtable.Add("DEGREE_SIGN", '°');
            m_9bitToUnicodeHashtable.Add("REGISTERED_SIGN", '®');
            m_9bitToUnicodeHashtable.Add("COPYRIGHT_SIGN", '©');
            m_9bitToUnicodeHashtable.Add("PLUS__MINUS_SIGN", '±');
            // These two Greek small letters and the two Greek capitals after them sit among the
            // symbols. The rest of the Greek alphabet is added further down.
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_PHI", 'φ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_MU", 'μ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_DELTA", 'Δ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_OMEGA", 'Ω');
            // Every subscript code from here down becomes a space. Example: codes named
            // LATIN_CAPITAL_LETTER_H, SUBSCRIPT_TWO, LATIN_CAPITAL_LETTER_O decode to "H O", with
            // the subscript shown as a space.
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_ZERO",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_ONE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_TWO",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_THREE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_FOUR",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_FIVE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_SIX",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_SEVEN",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_EIGHT",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_NINE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_PLUS_SIGN",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_MINUS",' ');
            // Subscript capital letters are blanked the same way as subscript digits, so their
            // letter is lost.
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_A",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_B",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_C",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_D",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_E",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_F",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_G",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_H",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_I",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_J",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_K",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_L",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_M",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_N",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_O",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_P",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_Q",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_R",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_S",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_T",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_U",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_V",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_W",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_X",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_Y",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_Z",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_GREEK_SUBSCRIPT_CAPITAL_LETTER_DELTA",' ');
            // Some subscript small letters have no TELBETOR prefix and others do. Each key keeps
            // the spelling that the enum member has, so a GetName result can be found.
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_A",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_B",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_C",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_D",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_E",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_F",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_G",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_H",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_I",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_J",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_K",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_L",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_M",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_N",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_O",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_P",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_Q",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_R",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_S",' ');
            // A subscript with an accent is blanked like the rest. The accent does not reach the
            // output.
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_S_WITH_ACUTE",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_T",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_U",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_V",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_W",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_X",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_Y",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_Z",' ');
            // Two Cyrillic small letters come before the capitals. KA and EM are kept apart from
            // the rest of the Cyrillic small letters here.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_KA", 'к');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EM", 'м');
            // Yields the same 'м' as CYRILLIC_SMALL_LETTER_EM, so the two codes cannot be told
            // apart after decoding.
            m_9bitToUnicodeHashtable.Add("TELBETOR_MARK_LAST_16X16_SHARED", 'м');
            // The Cyrillic capitals in this run are the ones with no Latin look-alike. The ones
            // that do look like Latin letters are added later as their own keys.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_BE", 'Б');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_GHE", 'Г');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_DE", 'Д');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ZHE", 'Ж');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ZE", 'З');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_I", 'И');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SHORT_I", 'Й');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EL", 'Л');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_PE", 'П');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_U", 'У');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EF", 'Ф');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_TSE", 'Ц');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_CHE", 'Ч');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SHA", 'Ш');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SHCHA", 'Щ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_HARD_SIGN", 'Ъ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_YERU", 'Ы');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SOFT_SIGN", 'Ь');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_E", 'Э');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_YU", 'Ю');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_YA", 'Я');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_IO", 'Ё');
            // Cyrillic small letters, again leaving out the ones that look like Latin small
            // letters.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_BE", 'б');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_VE", 'в');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_GHE", 'г');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_DE", 'д');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ZHE", 'ж');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ZE", 'з');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_I", 'и');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SHORT_I", 'й');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EL", 'л');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EN", 'н');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_PE", 'п');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_TE", 'т');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_U", 'у');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EF", 'ф');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_TSE", 'ц');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_CHE", 'ч');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SHA", 'ш');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SHCHA", 'щ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_HARD_SIGN", 'ъ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_YERU", 'ы');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SOFT_SIGN", 'ь');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_E", 'э');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_YU", 'ю');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_YA", 'я');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_IO", 'ё');
            // The tonos decodes to a spacing mark on its own. A tonos code followed by a vowel
            // code gives two chars, not one accented vowel.
            m_9bitToUnicodeHashtable.Add("GREEK_TONOS", '΄');
            // Greek capitals in this run have shapes unlike any Latin capital.
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_THETA", 'Θ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_LAMDA", 'Λ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_XI", 'Ξ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_SIGMA", 'Σ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_PSI", 'Ψ');
            // Greek small letters. Final sigma and ordinary sigma are separate keys with separate
            // chars.
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ALPHA", 'α');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_BETA", 'β');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_GAMMA", 'γ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_DELTA", 'δ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_EPSILON", 'ε');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ZETA", 'ζ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ETA", 'η');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_THETA", 'θ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_IOTA", 'ι');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_LAMDA", 'λ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_XI", 'ξ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_RHO", 'ρ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_FINAL_SIGMA", 'ς');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_SIGMA", 'σ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_UPSILON", 'υ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_CHI", 'χ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_PSI", 'ψ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMEGA", 'ω');
            // Greek small vowels with tonos are precomposed chars, each decoding to one char.
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ALPHA_WITH_TONOS", 'ά');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_EPSILON_WITH_TONOS", 'έ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ETA_WITH_TONOS", 'ή');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_IOTA_WITH_TONOS", 'ί');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMICRON_WITH_TONOS", 'ό');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_UPSILON_WITH_TONOS", 'ύ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMEGA_WITH_TONOS", 'ώ');
            // From here through the subscript digits every entry decodes to a space.
            m_9bitToUnicodeHashtable.Add("TELBETOR_MAPED_CHARACTER_BEGIN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_HYPHEN__MINUS",' ');
            // These subscript digit names differ from the SUBSCRIPT_ZERO group above, and both
            // groups exist as separate keys. Each blanks its code to a space.
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_ZERO",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_ONE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_TWO",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_THREE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_FOUR",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_FIVE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_SIX",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_SEVEN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_EIGHT",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_NINE",' ');
            // Cyrillic capitals that look like Latin capitals. Example: the
            // CYRILLIC_CAPITAL_LETTER_A code gives a char that is not equal to the Latin 'A', so a
            // search for "A" in the output will not find it.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_A", 'А');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_VE", 'В');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_IE", 'Е');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_KA", 'К');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EM", 'М');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EN", 'Н');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_O", 'О');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ER", 'Р');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ES", 'С');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_TE", 'Т');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_HA", 'Х');
            // Cyrillic small letters that look like Latin small letters, added apart from the
            // other Cyrillic small letters for the same reason as the capitals above.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_A", 'а');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_IE", 'е');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_O", 'о');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ER", 'р');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ES", 'с');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_HA", 'х');
            // Greek capitals that look like Latin capitals decode to Greek chars, not Latin ones.
            // Greek capital ALPHA, for instance, does not equal 'A'.
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_ALPHA", 'Α');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_BETA", 'Β');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_GAMMA", 'Γ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_EPSILON", 'Ε');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_ZETA", 'Ζ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_ETA", 'Η');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_IOTA", 'Ι');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_KAPPA", 'Κ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_MU", 'Μ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_NU", 'Ν');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_OMICRON", 'Ο');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_PI", 'Π');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_RHO", 'Ρ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_TAU", 'Τ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_UPSILON", 'Υ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_PHI", 'Φ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_CHI", 'Χ');
            // The remaining Greek small letters, with shapes close to Latin small letters,
            // complete the Greek small alphabet begun earlier.
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_KAPPA", 'κ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_NU", 'ν');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMICRON", 'ο');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_PI", 'π');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_TAU", 'τ');
            // The masculine ordinal indicator is its own char, not the degree sign listed earlier.
            m_9bitToUnicodeHashtable.Add("MASCULINE_ORDINAL_INDICATOR", 'º');
            // A marker name decodes to a space if a code carries its value.
            m_9bitToUnicodeHashtable.Add("TELBETOR_MARK_FIRST_SPECIAL_CHARACTER",' ');
            // LINE_FEED and BACKSPACE map to a space here, so the output never contains control
            // characters from these codes.
            m_9bitToUnicodeHashtable.Add("LINE_FEED",' ');
            m_9bitToUnicodeHashtable.Add("BACKSPACE",' ');
            // LAST is an ordinary key. A code whose enum name is LAST decodes to a space and does
            // not stop decoding the way "NULL" does.
            m_9bitToUnicodeHashtable.Add("LAST",' ');
        }
        /// <summary>
        /// Table for Character9bit_v2. It holds the same names as v1 plus the BANK1 controls and
        /// Romanian letters, with some groups listed in reverse. Order does not matter, because
        /// only the keys are used. The same duplicate-key and exact-name rules as v1 apply.
        /// </summary>
        public void InitHashtable_v2()
        {
            // Present for the same reason as in v1: GetChars tests for "NULL" before lookup, so
            // this value is never read.
            m_9bitToUnicodeHashtable.Add("NULL",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_FONT_CHANGE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_END_OF_LINE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_PICTURE",' ');
            // The v2 list starts with the same control, symbol and accented Latin entries as v1,
            // with the same chars.
            m_9bitToUnicodeHashtable.Add("BLACK_VERTICAL_RECTANGLE", '▮');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_ACUTE", 'Á');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_DIAERESIS", 'Ä');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_OGONEK", 'Ą');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_RING_ABOVE", 'Å');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C_WITH_ACUTE", 'Ć');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C_WITH_CARON", 'Č');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C_WITH_CEDILLA", 'Ç');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_D_WITH_CARON", 'Ď');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E_WITH_ACUTE", 'É');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E_WITH_CARON", 'Ě');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E_WITH_OGONEK", 'Ę');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_G_WITH_BREVE", 'Ğ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I_WITH_ACUTE", 'Í');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I_WITH_DOT_ABOVE", 'İ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_L_WITH_STROKE", 'Ł');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N_WITH_ACUTE", 'Ń');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N_WITH_CARON", 'Ň');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N_WITH_TILDE", 'Ñ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_O_WITH_ACUTE", 'Ó');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_O_WITH_DIAERESIS", 'Ö');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U_WITH_ACUTE", 'Ú');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_R_WITH_CARON", 'Ř');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_ACUTE", 'Ś');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_CARON", 'Š');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_CEDILLA", 'Ş');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_T_WITH_CARON", 'Ť');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U_WITH_DIAERESIS", 'Ü');
            // As in v1, a real space and a blanked code give the same char in the output.
            m_9bitToUnicodeHashtable.Add("SPACE",' ');
            m_9bitToUnicodeHashtable.Add("EXCLAMATION_MARK",'!');
            m_9bitToUnicodeHashtable.Add("QUOTATION_MARK",'\"');
            m_9bitToUnicodeHashtable.Add("NUMBER_SIGN",'#');
            m_9bitToUnicodeHashtable.Add("DOLLAR_SIGN",'$');
            m_9bitToUnicodeHashtable.Add("PERCENT_SIGN",'%');
            m_9bitToUnicodeHashtable.Add("AMPERSAND",'&');
            m_9bitToUnicodeHashtable.Add("APOSTROPHE",'\'');
            m_9bitToUnicodeHashtable.Add("LEFT_PARENTHESIS",'(');
            m_9bitToUnicodeHashtable.Add("RIGHT_PARENTHESIS",')');
            m_9bitToUnicodeHashtable.Add("ASTERISK",'*');
            m_9bitToUnicodeHashtable.Add("PLUS_SIGN",'+');
            m_9bitToUnicodeHashtable.Add("COMMA",',');
            m_9bitToUnicodeHashtable.Add("HYPHEN__MINUS", '-');
            m_9bitToUnicodeHashtable.Add("FULL_STOP",'.');
            m_9bitToUnicodeHashtable.Add("SOLIDUS",'/');
            m_9bitToUnicodeHashtable.Add("DIGIT_ZERO",'0');
            m_9bitToUnicodeHashtable.Add("DIGIT_ONE",'1');
            m_9bitToUnicodeHashtable.Add("DIGIT_TWO",'2');
            m_9bitToUnicodeHashtable.Add("DIGIT_THREE",'3');
            m_9bitToUnicodeHashtable.Add("DIGIT_FOUR",'4');
            m_9bitToUnicodeHashtable.Add("DIGIT_FIVE",'5');
            m_9bitToUnicodeHashtable.Add("DIGIT_SIX",'6');
            m_9bitToUnicodeHashtable.Add("DIGIT_SEVEN",'7');
            m_9bitToUnicodeHashtable.Add("DIGIT_EIGHT",'8');
            m_9bitToUnicodeHashtable.Add("DIGIT_NINE",'9');
            m_9bitToUnicodeHashtable.Add("COLON",':');
            m_9bitToUnicodeHashtable.Add("SEMICOLON",';');
            m_9bitToUnicodeHashtable.Add("LESS__THAN_SIGN", '<');
            m_9bitToUnicodeHashtable.Add("EQUALS_SIGN",'=');
            m_9bitToUnicodeHashtable.Add("GREATER__THAN_SIGN", '>');
            m_9bitToUnicodeHashtable.Add("QUESTION_MARK",'?');
            m_9bitToUnicodeHashtable.Add("COMMERCIAL_AT",'@');
            // The ASCII letters, digits and punctuation decode to the same chars as in v1, so
            // plain Latin text decodes the same under both versions.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A",'A');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_B",'B');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_C",'C');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_D",'D');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_E",'E');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_F",'F');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_G",'G');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_H",'H');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I",'I');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_J",'J');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_K",'K');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_L",'L');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_M",'M');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_N",'N');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_O",'O');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_P",'P');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Q",'Q');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_R",'R');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S",'S');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_T",'T');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U",'U');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_V",'V');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_W",'W');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_X",'X');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Y",'Y');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z",'Z');
            m_9bitToUnicodeHashtable.Add("LEFT_SQUARE_BRACKET", '[');
            m_9bitToUnicodeHashtable.Add("REVERSE_SOLIDUS", '\\');
            m_9bitToUnicodeHashtable.Add("RIGHT_SQUARE_BRACKET", ']');
            m_9bitToUnicodeHashtable.Add("CIRCUMFLEX_ACCENT",'^');
            m_9bitToUnicodeHashtable.Add("LOW_LINE",'_');
            m_9bitToUnicodeHashtable.Add("GRAVE_ACCENT",'`');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A",'a');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_B",'b');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C",'c');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_D",'d');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E",'e');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_F",'f');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_G",'g');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_H",'h');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_I",'i');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_J",'j');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_K",'k');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_L",'l');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_M",'m');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N",'n');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_O",'o');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_P",'p');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Q",'q');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_R",'r');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S",'s');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_T",'t');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U",'u');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_V",'v');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_W",'w');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_X",'x');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Y",'y');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z",'z');
            m_9bitToUnicodeHashtable.Add("LEFT_CURLY_BRACKET",'{');
            m_9bitToUnicodeHashtable.Add("VERTICAL_LINE",'|');
            m_9bitToUnicodeHashtable.Add("RIGHT_CURLY_BRACKET",'}');
            m_9bitToUnicodeHashtable.Add("TILDE",'~');
            // The accented Latin run continues here, matching the v1 entries of the same names.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_U_WITH_RING_ABOVE", 'Ů');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Y_WITH_ACUTE", 'Ý');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z_WITH_ACUTE", 'Ź');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z_WITH_CARON", 'Ž');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_Z_WITH_DOT_ABOVE", 'Ż');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_ACUTE", 'á');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_DIAERESIS", 'ä');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_OGONEK", 'ą');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_RING_ABOVE", 'å');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C_WITH_ACUTE", 'ć');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C_WITH_CARON", 'č');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_C_WITH_CEDILLA", 'ç');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_D_WITH_CARON", 'ď');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E_WITH_ACUTE", 'é');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E_WITH_CARON", 'ě');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_E_WITH_OGONEK", 'ę');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_G_WITH_BREVE", 'ğ');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_I_WITH_ACUTE", 'í');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_DOTLESS_I", 'ı');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_L_WITH_STROKE", 'ł');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N_WITH_ACUTE", 'ń');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N_WITH_CARON", 'ň');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_N_WITH_TILDE", 'ñ');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_O_WITH_ACUTE", 'ó');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_O_WITH_DIAERESIS", 'ö');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_R_WITH_CARON", 'ř');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_ACUTE", 'ś');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_CARON", 'š');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_CEDILLA", 'ş');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_T_WITH_CARON", 'ť');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U_WITH_ACUTE", 'ú');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U_WITH_DIAERESIS", 'ü');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_U_WITH_RING_ABOVE", 'ů');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Y_WITH_ACUTE", 'ý');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z_WITH_ACUTE", 'ź');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z_WITH_CARON", 'ž');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_Z_WITH_DOT_ABOVE", 'ż');
            m_9bitToUnicodeHashtable.Add("INVERTED_EXCLAMATION_MARK", '¡');
            m_9bitToUnicodeHashtable.Add("INVERTED_QUESTION_MARK", '¿');
            // The divider and the graphic codes for carriage return and backspace become spaces,
            // as in v1.
            m_9bitToUnicodeHashtable.Add("TELBETOR_DIVIDER_SIGN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_GRAPHIC_FOR_CARRIAGE_RETURN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_GRAPHIC_FOR_BACKSPACE",' ');
            // The telephone, pointer, triangle and sign symbols keep visible chars here too.
            m_9bitToUnicodeHashtable.Add("BLACK_TELEPHONE", '☎');
            m_9bitToUnicodeHashtable.Add("BLACK_RIGHT__POINTING_POINTER", '►');
            m_9bitToUnicodeHashtable.Add("BLACK_LEFT__POINTING_POINTER", '◄');
            m_9bitToUnicodeHashtable.Add("BLACK_UP__POINTING_TRIANGLE", '▲');
            m_9bitToUnicodeHashtable.Add("BLACK_DOWN__POINTING_TRIANGLE", '▼');
            m_9bitToUnicodeHashtable.Add("DEGREE_SIGN", '°');
            m_9bitToUnicodeHashtable.Add("REGISTERED_SIGN", '®');
            m_9bitToUnicodeHashtable.Add("COPYRIGHT_SIGN", '©');
            m_9bitToUnicodeHashtable.Add("PLUS__MINUS_SIGN", '±');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_PHI", 'φ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_MU", 'μ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_DELTA", 'Δ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_OMEGA", 'Ω');
            // The subscript digits, signs and letters from here on are blanked to spaces, so
            // subscript text reads as gaps.
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_ZERO",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_ONE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_TWO",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_THREE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_FOUR",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_FIVE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_SIX",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_SEVEN",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_EIGHT",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_NINE",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_PLUS_SIGN",' ');
            m_9bitToUnicodeHashtable.Add("SUBSCRIPT_MINUS",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_A",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_B",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_C",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_D",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_E",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_F",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_G",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_H",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_I",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_J",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_K",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_L",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_M",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_N",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_O",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_P",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_Q",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_R",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_S",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_T",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_U",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_V",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_W",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_X",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_Y",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_CAPITAL_LETTER_Z",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_GREEK_SUBSCRIPT_CAPITAL_LETTER_DELTA",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_A",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_B",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_C",' ');
            // The mixed TELBETOR and plain prefixes on the subscript small letters are spelled as
            // in v1, and each must match its enum name exactly.
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_D",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_E",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_F",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_G",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_H",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_I",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_J",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_K",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_L",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_M",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_N",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_O",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_P",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_Q",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_R",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_S",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_S_WITH_ACUTE",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_T",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_U",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_V",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_W",' ');
            m_9bitToUnicodeHashtable.Add("LATIN_SUBSCRIPT_SMALL_LETTER_X",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_Y",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_LATIN_SUBSCRIPT_SMALL_LETTER_Z",' ');
            // The Cyrillic small KA and EM come first again, in the same place as in v1.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_KA", 'к');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EM", 'м');
            // As in v1, this shares 'м' with CYRILLIC_SMALL_LETTER_EM.
            m_9bitToUnicodeHashtable.Add("TELBETOR_MARK_LAST_16X16_SHARED", 'м');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_BE", 'Б');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_GHE", 'Г');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_DE", 'Д');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ZHE", 'Ж');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ZE", 'З');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_I", 'И');
            // These mirror NULL, FONT_CHANGE, END_OF_LINE and PICTURE, but they map to spaces.
            // Only the exact name "NULL" ends decoding, so TELBETOR_BANK1_NULL does not stop the
            // text.
            m_9bitToUnicodeHashtable.Add("TELBETOR_BANK1_NULL", ' ');
            // The BANK1 font change, end of line and picture codes become spaces like their plain
            // versions, so which bank a code came from is not visible in the output.
            m_9bitToUnicodeHashtable.Add("TELBETOR_BANK1_FONT_CHANGE", ' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_BANK1_END_OF_LINE", ' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_BANK1_PICTURE", ' ');
            // The Cyrillic capitals pick up again after the BANK1 entries. Splitting the run this
            // way has no effect on lookup.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SHORT_I", 'Й');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EL", 'Л');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_PE", 'П');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_U", 'У');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EF", 'Ф');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_TSE", 'Ц');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_CHE", 'Ч');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SHA", 'Ш');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SHCHA", 'Щ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_HARD_SIGN", 'Ъ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_YERU", 'Ы');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_SOFT_SIGN", 'Ь');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_E", 'Э');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_YU", 'Ю');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_YA", 'Я');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_IO", 'Ё');
            // Cyrillic small letters, the same set and chars as in v1.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_BE", 'б');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_VE", 'в');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_GHE", 'г');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_DE", 'д');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ZHE", 'ж');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ZE", 'з');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_I", 'и');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SHORT_I", 'й');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EL", 'л');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EN", 'н');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_PE", 'п');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_TE", 'т');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_U", 'у');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_EF", 'ф');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_TSE", 'ц');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_CHE", 'ч');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SHA", 'ш');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SHCHA", 'щ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_HARD_SIGN", 'ъ');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_YERU", 'ы');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_SOFT_SIGN", 'ь');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_E", 'э');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_YU", 'ю');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_YA", 'я');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_IO", 'ё');
            // The standalone tonos and the Greek letters in this run match their v1 entries.
            m_9bitToUnicodeHashtable.Add("GREEK_TONOS", '΄');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_THETA", 'Θ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_LAMDA", 'Λ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_XI", 'Ξ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_SIGMA", 'Σ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_PSI", 'Ψ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ALPHA", 'α');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_BETA", 'β');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_GAMMA", 'γ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_DELTA", 'δ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_EPSILON", 'ε');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ZETA", 'ζ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ETA", 'η');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_THETA", 'θ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_IOTA", 'ι');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_LAMDA", 'λ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_XI", 'ξ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_RHO", 'ρ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_FINAL_SIGMA", 'ς');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_SIGMA", 'σ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_UPSILON", 'υ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_CHI", 'χ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_PSI", 'ψ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMEGA", 'ω');
            // Greek small vowels with tonos decode to precomposed chars, one per code.
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ALPHA_WITH_TONOS", 'ά');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_EPSILON_WITH_TONOS", 'έ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_ETA_WITH_TONOS", 'ή');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_IOTA_WITH_TONOS", 'ί');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMICRON_WITH_TONOS", 'ό');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_UPSILON_WITH_TONOS", 'ύ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMEGA_WITH_TONOS", 'ώ');
            // Letters with breve, circumflex and comma below are not in v1. Under v2 they decode
            // to their own chars, not to a plain letter.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_BREVE", 'Ă');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_BREVE", 'ă');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_I_WITH_CIRCUMFLEX", 'Î');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_I_WITH_CIRCUMFLEX", 'î');
            // T with comma below is a different char from T with cedilla, which is added a few
            // entries later. Text that uses one form will not match text using the other.
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_T_WITH_COMMA_BELOW", 'Ț');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_T_WITH_COMMA_BELOW", 'ț');
            // This marker decodes to a space, like the other marker names.
            m_9bitToUnicodeHashtable.Add("TELBETOR_MARK_FIRST_MAPPED_CHARACTER",' ');
            // The cedilla and comma-below forms of t and s are separate entries with separate
            // output chars. They are not merged.
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_T_WITH_CEDILLA", 'ţ');
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_S_WITH_COMMA_BELOW", 'ș');
            // A with circumflex, small and capital, are added here after the v2 comma-below
            // letters.
            m_9bitToUnicodeHashtable.Add("LATIN_SMALL_LETTER_A_WITH_CIRCUMFLEX", 'â');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_T_WITH_CEDILLA", 'Ţ');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_S_WITH_COMMA_BELOW", 'Ș');
            m_9bitToUnicodeHashtable.Add("LATIN_CAPITAL_LETTER_A_WITH_CIRCUMFLEX", 'Â');
            // The masculine ordinal indicator keeps its char under v2 as well.
            m_9bitToUnicodeHashtable.Add("MASCULINE_ORDINAL_INDICATOR", 'º');
            // The Greek small letters in this run appear in reverse order compared with v1, with
            // the same chars. Order has no effect on lookup.
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_TAU", 'τ');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_PI", 'π');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_OMICRON", 'ο');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_NU", 'ν');
            m_9bitToUnicodeHashtable.Add("GREEK_SMALL_LETTER_KAPPA", 'κ');
            // The Greek capitals that look like Latin capitals come in reverse order. Each still
            // decodes to its Greek char.
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_CHI", 'Χ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_PHI", 'Φ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_UPSILON", 'Υ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_TAU", 'Τ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_RHO", 'Ρ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_PI", 'Π');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_OMICRON", 'Ο');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_NU", 'Ν');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_MU", 'Μ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_KAPPA", 'Κ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_IOTA", 'Ι');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_ETA", 'Η');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_ZETA", 'Ζ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_EPSILON", 'Ε');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_GAMMA", 'Γ');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_BETA", 'Β');
            m_9bitToUnicodeHashtable.Add("GREEK_CAPITAL_LETTER_ALPHA", 'Α');
            // The Cyrillic small letters that look like Latin small letters, listed in reverse.
            // They give Cyrillic chars, not Latin ones.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_HA", 'х');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ES", 'с');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_ER", 'р');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_O", 'о');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_IE", 'е');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_SMALL_LETTER_A", 'а');
            // The Cyrillic capitals that look like Latin capitals, listed in reverse with the same
            // chars as in v1.
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_HA", 'Х');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_TE", 'Т');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ES", 'С');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_ER", 'Р');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_O", 'О');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EN", 'Н');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_EM", 'М');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_KA", 'К');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_IE", 'Е');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_VE", 'В');
            m_9bitToUnicodeHashtable.Add("CYRILLIC_CAPITAL_LETTER_A", 'А');
            // The subscript digits from NINE down to ZERO, in reverse order, all blanked to
            // spaces.
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_NINE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_EIGHT",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_SEVEN",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_SIX",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_FIVE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_FOUR",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_THREE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_TWO",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_ONE",' ');
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_DIGIT_ZERO",' ');
            // The subscript hyphen is blanked like the subscript digits.
            m_9bitToUnicodeHashtable.Add("TELBETOR_SUBSCRIPT_HYPHEN__MINUS",' ');
            // The closing marker for the mapped characters decodes to a space, as its opening
            // marker does.
            m_9bitToUnicodeHashtable.Add("TELBETOR_MARK_LAST_MAPPED_CHARACTER",' ');
            // This list ends with LAST and has no LINE_FEED or BACKSPACE key. A v2 enum name
            // missing from these keys has no char to map to in GetChars.
            m_9bitToUnicodeHashtable.Add("LAST",' ');
        }
    }
}
