/*
 * Converts between strings and byte arrays through a 9-bit decoder and encoder, building a new
 * codec on each call from the enum type that a subclass stores, as StringConverter does in its
 * constructor.
 */
using System;
using System.Text;
using FenleZa.Fullwypas.CharacterConversion;

namespace FenleZa.Fullwypas.CharacterConversion
{
    public abstract class SOSStringConverter
    {
        #region Fields
        /// <summary>
        /// Must be assigned by the derived class before either method runs, since both hand it to
        /// the codec constructors.
        /// </summary>
        protected Type m_EnumType;
        #endregion

        #region Methods

        public string ToString(byte[] data)
        {
            Decoder9bit myDecoder = new Decoder9bit(m_EnumType);
            char[] chars = myDecoder.GetChars(data);

            return new string(chars);
        }

        public byte[] GetSOSStringBytes(string text, int length)
        {
            Encoder9bit myEncoder = new Encoder9bit(m_EnumType);
            // The length argument goes to the encoder unchanged, together with a character copy of
            // the text.
            return myEncoder.GetBytes(text.ToCharArray(), length);
        }


        #endregion

    }
}
