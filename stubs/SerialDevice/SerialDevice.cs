// Stand-in for a meter's file system at the far end of a serial link: an ISerialPort that plays the
// device side of the file commands (K H/P/L/T/M/E/F/I/D/p/l) over files, folders and a raw disc kept
// in memory. A request written to it is answered at once; the answer is read back from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Telbetor;

namespace SerialDevice
{
    public class DevicePort : ISerialPort
    {
        private const int ChunkSize = 132, PageSize = 1056, Pages = 64;
        private const byte Ack = 0x06, Nak = 0x15, Ok = 0, NotFound = 3;
        private readonly List<byte> rx = new List<byte>();
        private readonly Queue<byte> tx = new Queue<byte>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly HashSet<string> folders = new HashSet<string> { "" };
        private readonly byte[] disc = new byte[Pages * PageSize];
        private byte[] transfer;
        private string uploadPath;
        private List<byte> upload;
        private Queue<string> listing;

        /// <summary>The device's epoch counter.</summary>
        public ushort Epoch { get; set; } = 1;

        /// <summary>
        /// Accepts writes while the port is closed, unlike System.IO.Ports.SerialPort, which throws
        /// InvalidOperationException then.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            rx.AddRange(buffer.Skip(offset).Take(count));
            while (rx.Count > 0 && rx.Count >= rx[0] + 3)
            {
                byte[] frame = Crc.CheckAndTrim(rx.ToArray(), 0, rx[0] + 3);
                rx.RemoveRange(0, rx[0] + 3);
                if (frame == null || frame.Length < 3 || frame[1] != 'K') Reply(false, Nak);
                else Answer((char)frame[2], new BinaryReader(new MemoryStream(frame, 3, frame.Length - 3)), frame);
            }
        }

        private void Reply(bool crc, params byte[] data)
        {
            foreach (byte b in crc ? Crc.Add(data) : data) tx.Enqueue(b);
        }

        private static string Normalize(string path)
        {
            int drive = path.IndexOf(':');
            return path.Substring(drive + 1).Trim('/');
        }

        private static string ReadZeroEnded(BinaryReader reader)
        {
            StringBuilder text = new StringBuilder();
            for (char c; (c = reader.ReadChar()) != '\0';) text.Append(c);
            return Normalize(text.ToString());
        }

        private static string Parent(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? "" : path.Substring(0, slash);
        }

        private void Answer(char command, BinaryReader request, byte[] frame)
        {
            switch (command)
            {
                case 'H': FileTransfer((char)request.ReadByte(), request); break;
                case 'P': Put((char)request.ReadByte(), request); break;
                case 'L': List(ReadZeroEnded(request)); break;
                case 'T':
                    string folder = ReadZeroEnded(request);
                    bool made = folders.Contains(Parent(folder)) && !folders.Contains(folder) && folders.Add(folder);
                    Reply(true, made ? Ok : NotFound);
                    break;
                case 'M':
                    string path = ReadZeroEnded(request);
                    // A file goes at once; a folder only when it holds nothing.
                    bool empty = !folders.Any(f => Parent(f) == path) && !files.Keys.Any(f => Parent(f) == path);
                    bool gone = files.Remove(path) || (empty && path != "" && folders.Remove(path));
                    Reply(true, gone ? Ok : NotFound);
                    break;
                case 'E':
                    files.Clear();
                    folders.RemoveWhere(f => f != "");
                    Array.Clear(disc, 0, disc.Length);
                    Reply(false, Ack);
                    break;
                case 'F':
                    files.Clear();
                    folders.RemoveWhere(f => f != "");
                    Reply(false, Ack);
                    break;
                case 'I':
                    Reply(true, new[] { Ack }.Concat(BitConverter.GetBytes((uint)Pages)).Concat(BitConverter.GetBytes((uint)PageSize)).ToArray());
                    break;
                case 'D':
                    request.ReadByte();
                    int offset = request.ReadUInt16() * PageSize + request.ReadByte() * ChunkSize;
                    Reply(true, new[] { Ack }.Concat(disc.Skip(offset).Take(ChunkSize)).ToArray());
                    break;
                case 'p':
                    int at = BitConverter.ToUInt16(frame, 4) * PageSize + frame[6] * ChunkSize;
                    Array.Copy(frame, 7, disc, at, ChunkSize);
                    Reply(false, Ack);
                    break;
                case 'l':
                    Reply(true, BitConverter.GetBytes(Epoch));
                    break;
                default:
                    Reply(false, Nak);
                    break;
            }
        }

        /// <summary>KH s and KH I announce a transfer; KH T sends it in 139-byte frames and a terminator.</summary>
        private void FileTransfer(char kind, BinaryReader request)
        {
            if (kind == 'T')
            {
                byte[] data = transfer ?? new byte[0];
                for (int chunk = 0; chunk * ChunkSize < data.Length; chunk++)
                {
                    byte[] frame = new byte[137];
                    int length = Math.Min(ChunkSize, data.Length - chunk * ChunkSize);
                    frame[0] = (byte)'D';
                    BitConverter.GetBytes((ushort)chunk).CopyTo(frame, 2);
                    frame[4] = (byte)length;
                    Array.Copy(data, chunk * ChunkSize, frame, 5, length);
                    Reply(true, frame);
                }
                Reply(true, (byte)'T');
                transfer = null;
                return;
            }
            uint seek = 0, count = 0;
            if (kind == 's')
            {
                seek = request.ReadUInt32();
                count = request.ReadUInt32();
            }
            string path = Normalize(request.ReadString());
            if (!files.TryGetValue(path, out byte[] file))
            {
                Reply(true, (byte)'S', NotFound, 0, 0, 0, 0, 0, 0);
                return;
            }
            transfer = kind == 's' ? file.Skip((int)seek).Take((int)count).ToArray() : file;
            ushort chunks = (ushort)((transfer.Length + ChunkSize - 1) / ChunkSize);
            Reply(true, new[] { (byte)'S', Ok }.Concat(BitConverter.GetBytes((uint)transfer.Length)).Concat(BitConverter.GetBytes(chunks)).ToArray());
        }

        /// <summary>KP S starts an upload, KP T adds a chunk, KP A stores the file.</summary>
        private void Put(char step, BinaryReader request)
        {
            int length = request.ReadByte();
            request.ReadUInt16();
            byte[] data = request.ReadBytes(length);
            switch (step)
            {
                case 'S':
                    uploadPath = Normalize(new string(data.Select(b => (char)b).ToArray()));
                    upload = new List<byte>();
                    Reply(true, folders.Contains(Parent(uploadPath)) ? Ok : NotFound);
                    break;
                case 'T':
                    if (upload == null) { Reply(true, NotFound); return; }
                    upload.AddRange(data);
                    Reply(true, Ok);
                    break;
                default:
                    if (upload == null) { Reply(true, NotFound); return; }
                    files[uploadPath] = upload.ToArray();
                    upload = null;
                    Reply(true, Ok);
                    break;
            }
        }

        /// <summary>KL with a folder starts its listing; KL with no path gives the next entry.</summary>
        private void List(string path)
        {
            if (path != "" || listing == null)
                listing = new Queue<string>(folders.Where(f => f != "" && Parent(f) == path).Concat(files.Keys.Where(f => Parent(f) == path)));
            byte[] reply = new byte[22];
            if (listing.Count == 0)
            {
                reply[0] = NotFound;
                Reply(true, reply);
                return;
            }
            string entry = listing.Dequeue();
            string name = entry.Substring(entry.LastIndexOf('/') + 1);
            bool folder = folders.Contains(entry);
            reply[1] = (byte)Math.Min(16, name.Length);
            for (int i = 0; i < reply[1]; i++) reply[2 + i] = (byte)name[i];
            int size = folder ? folders.Count(f => Parent(f) == entry) + files.Keys.Count(f => Parent(f) == entry) : files[entry].Length;
            BitConverter.GetBytes((ushort)size).CopyTo(reply, 18);
            reply[20] = (byte)(folder ? 2 : 1);
            reply[21] = 3;
            Reply(true, reply);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Throws at once when no reply is waiting and never waits for ReadTimeout, unlike
            // System.IO.Ports.SerialPort, which blocks up to that timeout for the first byte.
            if (tx.Count == 0) throw new TimeoutException();
            int read = 0;
            while (read < count && tx.Count > 0) buffer[offset + read++] = tx.Dequeue();
            return read;
        }

        public int BytesToRead { get { return tx.Count; } }
        public void DiscardInBuffer() { tx.Clear(); }
        public void DiscardOutBuffer() { rx.Clear(); }
        /// <summary>
        /// Opening a port that is already open is allowed here, while System.IO.Ports.SerialPort
        /// throws InvalidOperationException then.
        /// </summary>
        public void Open() { IsOpen = true; }
        public void Close() { IsOpen = false; }
        public bool IsOpen { get; private set; }
        /// <summary>
        /// BaudRate, DataBits, Parity and StopBits are only stored, and no setting changes how
        /// frames are answered.
        /// </summary>
        public int BaudRate { get; set; } = 115200;
        public int DataBits { get; set; } = 8;
        public bool DtrEnable { get; set; }
        public Parity Parity { get; set; }
        public string PortName { get; set; } = "DEVICE";
        public int ReadTimeout { get; set; } = 1000;
        public bool RtsEnable { get; set; }
        public StopBits StopBits { get; set; } = StopBits.One;
        /// <summary>
        /// The modem lines are fixed values that ignore DtrEnable and RtsEnable, where a real
        /// serial port reports the lines' actual state.
        /// </summary>
        public bool CtsStatus { get { return true; } }
        public bool DsrStatus { get { return true; } }
        public bool RiStatus { get { return false; } }
        public bool DcdStatus { get { return true; } }
    }
}
