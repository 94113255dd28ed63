/*
 * Runs each part of the FenleZa library once and prints the results to the console. SimpleQuery
 * and QueryWithCallback are the serial transport handed to SerialAccessCommand, which Main then
 * uses for file, directory, disc and flash page commands over DevicePort. It then uses SDS storage
 * after pointing SDS_DISC at a temp folder, then the PC file system and a zero-filled flash dump.
 * It ends with the archive header, text and struct conversion, and progress helpers. Each step
 * prints its outcome, so a null result shows as an empty value rather than stopping the run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FenleZa;
using FenleZa.FileSystem;
using FenleZa.FileSystem.FileSystemSerialAccess;
using FenleZa.FileSystem.SDS;
using FenleZa.FileSystem.Windows;
using FenleZa.Fullwypas.ArchiveSystem;
using FenleZa.Fullwypas.CharacterConversion;
using Telbetor;

namespace FenleZaExample
{
    /// <summary>
    /// Runs each job of the FenleZa library once and prints what it gave: a meter's file system over
    /// a serial link (against the device stand-in), its SD storage through the SDS library (against
    /// the native stand-in), the same on this PC, and the device data formats.
    /// </summary>
    public static class Program
    {
        /// <summary>Writes the query, then takes the reply once at least the shortest expected length has come.</summary>
        public static byte[] SimpleQuery(ISerialPort port, byte[] query, int[] replyBytesExpected, bool checkAndTrimCRC)
        {
            // Stale input is discarded first, so the reply counted is only what follows this
            // query.
            port.DiscardInBuffer();
            port.Write(query, 0, query.Length);
            // The deadline is ReadTimeout milliseconds after the write, and the loop polls every 5
            // ms.
            DateTime timeout = DateTime.Now.AddMilliseconds(port.ReadTimeout);
            while (port.BytesToRead < replyBytesExpected.Min() && DateTime.Now < timeout) Thread.Sleep(5);
            // Returns null when even the shortest reply has not arrived by the deadline.
            if (port.BytesToRead < replyBytesExpected.Min()) return null;
            // A 30 ms pause lets the rest of a longer reply arrive before all waiting bytes are
            // read. Anything that comes later is dropped by the next query's DiscardInBuffer.
            Thread.Sleep(30);
            byte[] reply = new byte[port.BytesToRead];
            port.Read(reply, 0, reply.Length);
            // The CRC is checked only when asked and only for replies of at least 3 bytes; shorter
            // replies are returned untrimmed.
            return checkAndTrimCRC && reply.Length >= 3 ? Crc.CheckAndTrim(reply, 0, reply.Length) : reply;
        }

        /// <summary>Writes the query and hands every piece that comes to the callback until it says the reply is whole.</summary>
        public static void QueryWithCallback(ISerialPort port, byte[] query, QueryWithCallback.ReadCallback readCallback)
        {
            port.DiscardInBuffer();
            port.Write(query, 0, query.Length);
            // The deadline is reset after every piece, so ReadTimeout limits the silence between
            // pieces rather than the total time. With a 1000 ms timeout, pieces 500 ms apart keep
            // the loop running until the callback returns true.
            DateTime idle = DateTime.Now.AddMilliseconds(port.ReadTimeout);
            while (DateTime.Now < idle)
            {
                if (port.BytesToRead == 0) { Thread.Sleep(5); continue; }
                byte[] piece = new byte[port.BytesToRead];
                port.Read(piece, 0, piece.Length);
                // A true result ends the read. If the silence runs out first, the method returns
                // with nothing to tell the caller.
                if (readCallback(piece)) return;
                idle = DateTime.Now.AddMilliseconds(port.ReadTimeout);
            }
        }

        public static void Main()
        {
            // The two methods above are passed as delegates and carry every command this object
            // sends.
            SerialAccessCommand device = new SerialAccessCommand(new SerialDevice.DevicePort(), SimpleQuery, QueryWithCallback);
            // 400 ASCII digits: "0123456789" repeated 40 times.
            byte[] text = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("0123456789", 40)));
            Console.WriteLine("mkdir A:/DATA: " + device.CreateDir("A:/DATA"));
            Console.WriteLine("put A:/DATA/LOG.TXT: " + device.PutFile("A:/DATA/LOG.TXT", text));
            Console.WriteLine("read whole: " + device.ReadBytes("A:/DATA/LOG.TXT", 0, 0)?.Length + " bytes");
            Console.WriteLine("read part: " + Encoding.ASCII.GetString(device.ReadBytes("A:/DATA/LOG.TXT", 5, 10) ?? new byte[0]));
            Console.WriteLine("read with progress: " + device.ReadBytes("A:/DATA/LOG.TXT", 0, 0, p => { Console.Write(p + "% "); return true; })?.Length + " bytes");
            Console.Write("list A:/DATA:");
            // The first call names the directory, and each later call with "" returns the next
            // entry until null ends the listing.
            for (Entry entry = device.ListDirectory("A:/DATA"); entry != null; entry = device.ListDirectory("")) Console.Write(" " + entry.Name + " (" + entry.Type + ")");
            Console.WriteLine();
            Console.WriteLine("delete: " + device.Delete("A:/DATA/LOG.TXT"));
            SerialAccessCommand.DiscInfo info = device.GetDiscInfo('A');
            Console.WriteLine("disc info: " + info.m_PagesCount + " pages of " + info.m_PageSize + " bytes");
            // Writes 132 bytes of value 7 to chunk 1 of page 3 on disc A.
            Console.WriteLine("set page chunk: " + device.SetPageChunk('A', 3, 1, Enumerable.Repeat((byte)7, 132).ToArray()));
            Console.WriteLine("get page chunk: " + device.GetDiscPageChunk('A', 3, 1)?[0]);
            FullwypasRawDataFlashPageAccess pages = new FullwypasRawDataFlashPageAccess(device);
            // Writes a full 1056-byte page of 9s and prints the last byte, index 1055, read back.
            Console.WriteLine("raw page write: " + pages.WritePage("A", 5, Enumerable.Repeat((byte)9, 1056).ToArray()) + ", read back: " + pages.ReadPage("A", 5)?[1055]);
            Console.WriteLine("raw 264-byte page: " + new FullwypasRaw(device).ReadPage("A", 3)?.Length + " bytes");
            Console.WriteLine("epoch: " + device.GetEpoch());
            Console.WriteLine("erase: " + device.Erase() + ", format: " + device.FormatPartition('A', '1'));

            string disc = Path.Combine(Path.GetTempPath(), "sds-disc");
            // SDS_DISC is set before any SDS object is created.
            Environment.SetEnvironmentVariable("SDS_DISC", disc);
            SDSFile sds = new SDSFile();
            Console.WriteLine("SDS write: " + sds.WriteAllBytes("A:/NOTE.TXT", Encoding.ASCII.GetBytes("meter note")) + ", exists: " + sds.Exists("A:/NOTE.TXT"));
            Console.WriteLine("SDS read: " + Encoding.ASCII.GetString(sds.ReadAllBytes("A:/NOTE.TXT")) + ", part: " + Encoding.ASCII.GetString(sds.ReadBytes("A:/NOTE.TXT", 6, 4)));
            SDSRawDataflashPageAccess sdsPages = new SDSRawDataflashPageAccess();
            Console.WriteLine("SDS page write: " + sdsPages.WritePage("A:", 2, Enumerable.Repeat((byte)5, 1056).ToArray()) + ", read: " + sdsPages.ReadPage("A:", 2)?[0]);
            Console.WriteLine("SDS block read: " + new SDSRawDOSBlockAccess().ReadPage("A:", 2)?.Length + " bytes");
            // Upload returns the image through the out parameter, and that same image is then
            // written back with Download.
            Console.WriteLine("SDS image: " + SDSDiskImage.Upload("A:", out byte[] image, 0) + " " + image?.Length + " bytes, written back: " + SDSDiskImage.Download("A:", image));
            Console.WriteLine("SDS delete: " + sds.Delete("A:/NOTE.TXT"));

            string folder = Path.Combine(Path.GetTempPath(), "fenleza-pc");
            WindowsDirectory pc = new WindowsDirectory();
            WindowsFile pcFile = new WindowsFile();
            Console.WriteLine("PC mkdir: " + pc.CreateDirectory(folder) + ", write: " + pcFile.WriteAllBytes(Path.Combine(folder, "a.bin"), text) + ", read: " + pcFile.ReadAllBytes(Path.Combine(folder, "a.bin")).Length + " bytes");
            Console.WriteLine("PC list: " + string.Join(", ", pc.GetFileSystemEntries(folder).Select(e => e.Name)));
            string dump = Path.Combine(folder, "flash.bin");
            // A zero-filled dump of 1056 × 8192 = 8,650,752 bytes, from which page 1 is read.
            File.WriteAllBytes(dump, new byte[1056 * 8192]);
            Console.WriteLine("PC flash dump page: " + new PCRawDataFlashPageAccess(dump).ReadPage("", 1).Length + " bytes");

            // The header is built, turned into bytes and parsed again, so the printed fields come
            // from the parsed copy.
            ArchiveHeader header = new ArchiveHeader(new ArchiveHeader(ArchiveType.MEAS, 1, 2, "MPI-530").GetBytes());
            Console.WriteLine("archive header: " + header.Type + " " + header.Version + "." + header.Revision + " " + header.MeterDescription);
            StringConverter converter = new StringConverter(typeof(Character9bit_v2));
            Console.WriteLine("9-bit text: " + converter.ToString(converter.GetSOSStringBytes("Gniazdo Ł1", 16)));
            Console.WriteLine("struct: " + StructConverter.BytesToStruct<uint>(StructConverter.StructToBytes<uint>(0xA1B2C3D4)).ToString("X"));
            // The callback prints the overall percentage whenever one of the two elements below is
            // updated.
            Progress progress = new Progress(p => { Console.Write("total " + p + "% "); return true; });
            ProgressElement first = new ProgressElement(0, 10), second = new ProgressElement(0, 10);
            progress.AddProgressElement(first);
            progress.AddProgressElement(second);
            first.Update(10);
            second.Update(5);
            Console.WriteLine();
            TextWithSubscripts subscripts = new TextWithSubscripts("Z", "S");
            Console.WriteLine("text with subscripts: " + subscripts.ToString() + ", bits: " + Bits.BitsMaxShortValue(9));
        }
    }
}
