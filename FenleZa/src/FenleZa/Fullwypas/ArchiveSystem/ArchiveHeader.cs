/*
 * Holds a 16-byte archive header and converts it to and from bytes. Bytes 0 to 3 hold the ASCII
 * name of the archive type, bytes 4 to 7 hold the version and revision as big-endian 16-bit
 * numbers, and bytes 8 to 15 hold an 8-character ASCII meter description. Init(byte[]) parses that
 * layout, and GetBytes writes it back. The default, Init(byte[]), the other Init and the
 * MeterDescription setter all leave the description exactly 8 characters long, cut or padded with
 * '\0'. That way GetBytes can always copy eight characters.
 */
namespace FenleZa.Fullwypas.ArchiveSystem
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class ArchiveHeader
    {
        protected ushort m_ArchiveVersion = 0;
        protected ushort m_ArchiveRevision = 0;
        protected ArchiveType m_ArchiveType = ArchiveType.NOT_SET;
        protected string m_MeterDescription = "Unknown ";

        public ArchiveHeader(byte[] data)
        {
            this.Init(data);
        }

        public ArchiveHeader(ArchiveType typeOfArchive, ushort version, ushort revision, string meterDescription)
        {
            this.Init(typeOfArchive, version, revision, meterDescription);
        }

        public void Init(byte[] data)
        {
            try
            {
                // The first 4 bytes are parsed with Enum.Parse as an ArchiveType name. An unknown
                // name, or an array shorter than 16 bytes, throws into the catch. Fields assigned
                // before the failure keep their new values, and only the type is reset. For
                // example, 0x01 0x02 at bytes 4 and 5 gives version 258.
                string typeName = new string(Encoding.ASCII.GetChars(data, 0, 4));
                this.m_ArchiveType = (ArchiveType)Enum.Parse(typeof(ArchiveType), typeName);
                // The big-endian values are read without changing the caller's array.
                this.m_ArchiveVersion = (ushort)((data[4] << 8) | data[5]);
                this.m_ArchiveRevision = (ushort)((data[6] << 8) | data[7]);
                this.m_MeterDescription = new string(Encoding.ASCII.GetChars(data, 8, 8));
            }
            catch (System.Exception ex)
            {
                // A header that cannot be read is of no archive type.
                this.m_ArchiveType = ArchiveType.NOT_SET;
            }
        }

        public void Init(ArchiveType typeOfArchive, ushort version, ushort revision, string meterDescription)
        {
            this.m_ArchiveType = typeOfArchive;
            this.m_ArchiveVersion = version;
            this.m_ArchiveRevision = revision;

            // The description is cut or padded to exactly 8 characters; for example, "AB" gains
            // six '\0' characters. A null description throws.
            if (meterDescription.Length > 8)
            {
                meterDescription = meterDescription.Remove(8);
            }
            if (meterDescription.Length < 8)
            {
                meterDescription = meterDescription.PadRight(8, '\0');
            }

            this.m_MeterDescription = meterDescription;
        }

        public byte[] GetBytes()
        {
            byte[] data = new byte[16];

            // For types from NOT_SET up, sixteen zero bytes are returned.
            if (this.m_ArchiveType < ArchiveType.NOT_SET)
            {
                // The first 4 characters of the type name go into bytes 0 to 3, so a name shorter
                // than 4 characters makes GetBytes throw. The version and revision bytes from
                // BitConverter are reversed, which gives big-endian order on a little-endian host;
                // for example, 258 becomes 0x01 0x02.
                Encoding.ASCII.GetBytes(this.m_ArchiveType.ToString(), 0, 4, data, 0);
                Array.Copy(BitConverter.GetBytes(this.m_ArchiveVersion), 0, data, 4, 2);
                Array.Reverse(data, 4, 2);
                Array.Copy(BitConverter.GetBytes(this.m_ArchiveRevision), 0, data, 6, 2);
                Array.Reverse(data, 6, 2);
                Encoding.ASCII.GetBytes(this.m_MeterDescription, 0, 8, data, 8);
            }

            return data;
        }

        public ArchiveType Type
        {
            get
            {
                return this.m_ArchiveType;
            }

            set
            {
                this.m_ArchiveType = value;
            }
        }

        public ushort Version
        {
            get
            {
                return this.m_ArchiveVersion;
            }

            set
            {
                this.m_ArchiveVersion = value;
            }
        }

        public ushort Revision
        {
            get
            {
                return this.m_ArchiveRevision;
            }

            set
            {
                this.m_ArchiveRevision = value;
            }
        }

        public string MeterDescription
        {
            get
            {
                return this.m_MeterDescription;
            }

            set
            {
                // This applies the same 8-character rule as Init: longer values are cut, shorter
                // ones are padded with '\0', and null throws.
                this.m_MeterDescription = (value.Length > 8 ? value.Remove(8) : value).PadRight(8, '\0');
            }
        }
    }
}
