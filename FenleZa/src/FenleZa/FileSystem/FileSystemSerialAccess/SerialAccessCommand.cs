/*
 * Talks to a remote file system over a serial port. Every command is built in a MemoryStream as a
 * size byte, the letter 'K', a command letter and its arguments. The size byte is then set to the
 * number of bytes after it, the frame goes through Crc.Add, and m_Query sends it and returns the
 * reply. Bulk reads take two steps. GetFileRapidInitialize learns the file size and chunk count,
 * then GetFileRapidTransfer starts a streamed reply that ReadCallback cuts into 139-byte frames
 * and appends to m_FileDataList. Uploads go through PutFile as a start frame, numbered data frames
 * and an end frame. Listing, directory, erase, format and page-chunk commands are single
 * query-and-reply exchanges.
 */
namespace FenleZa.FileSystem.FileSystemSerialAccess
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using FenleZa.FileSystem.DOS;
    using System.Threading;
    using Telbetor;

    /// <summary>
    /// Class provide access to serial channel for call remote functions using internal comiunication protocol
    /// </summary>
    public class SerialAccessCommand
    {
        /// <summary>
        /// ReadCallback takes one streamed frame apart as follows: reply letter, status, a two-byte
        /// chunk number, a length byte, 132 data slots and two CRC bytes. That is 1+1+2+1+132+2 =
        /// 139 bytes.
        /// </summary>
        private const int FRAME_LENGHT = 132 + 1 + 3 + 2 + 1;     // 139

        protected ISerialPort m_SerialPort;
        protected Query.SimpleQueryDelegate m_Query;
        protected QueryWithCallback.QueryDelegateWithCallback m_QueryWithProgress;

        /// <summary>
        /// Holds the data gathered by ReadCallback for the current ReadBytes call. ReadBytes
        /// compares its count with the file size the remote announced.
        /// </summary>
        private List<byte> m_FileDataList = new List<byte>();
        /// <summary>
        /// Holds received bytes that have not been parsed yet. A frame is only removed once all of
        /// its bytes are present.
        /// </summary>
        private Queue<byte> m_ResponseQueue = new Queue<byte>();
        private int m_ChunksToRead;
        /// <summary>
        /// The chunk number the next frame must carry. It also drives the progress percentage.
        /// </summary>
        private int m_ChunkNumber;
        /// <summary>
        /// Reduced by each frame's data length. A terminator that arrives while this is above zero
        /// counts as early termination.
        /// </summary>
        protected uint m_BytesToRead;
        protected Progress.ProgressCallback m_ProgressCallback;
        protected FileChunkSpecs m_Specs;

        /// <summary>
        /// Konstruktor z parametrami
        /// </summary>
        /// <param name="serialPort">
        /// Serial port to kommunikation protocol for remote file system access
        /// </param>
        /// <param name="query">
        /// Query method for simple query oriented commands
        /// </param>
        /// <param name="queryWithCallback">
        /// Query method for supporting callback mechanism
        /// </param>
        public SerialAccessCommand(ISerialPort serialPort, Query.SimpleQueryDelegate query, QueryWithCallback.QueryDelegateWithCallback queryWithCallback)
        {
            this.m_SerialPort = serialPort;
            this.m_Query = query;
            this.m_QueryWithProgress = queryWithCallback;
        }

        /// <summary>
        /// Read bytes from wypas
        /// </summary>
        /// <param name="path">path to read</param>
        /// <param name="seekPosition">byte number where read starts</param>
        /// <param name="bytesToRead">Bytes count to read. Bytes count to read should be not smaller than then <seealso cref="SerialAccessCommand.ChunkSize"/> constant value</param>
        /// <returns>Requested bytes or null if fail</returns>
        public byte[] ReadBytes(string path, uint seekPosition, uint bytesToRead)
        {
            return this.ReadBytes(path, seekPosition, bytesToRead, null);
        }

        /// <summary>
        /// Read bytes from wypas with callback about reading progress
        /// </summary>
        /// <param name="path">Path to read</param>
        /// <param name="seekPosition">Byte number where read starts</param>
        /// <param name="bytesToRead">Bytes count to read. Bytes count to read should be not smaller than then <seealso cref="SerialAccessCommand.ChunkSize"/> constant value</param>
        /// <param name="progressCallback">Progress reading callback</param>
        /// <returns>Request bytes or null if fail</returns>
        public byte[] ReadBytes(string path, uint seekPosition, uint bytesToRead, Progress.ProgressCallback progressCallback)
        {
            // The callback and m_Specs are kept in fields because ReadCallback reads them later,
            // during the transfer.
            this.m_ProgressCallback = progressCallback;
            if ((this.m_Specs = this.GetFileRapidInitialize(path, seekPosition, bytesToRead)) == null)
            {
                return null;
            }

            // These fields are shared with ReadCallback, so they are reset before each transfer
            // starts.
            this.m_FileDataList.Clear();
            this.m_ChunksToRead = this.m_Specs.m_ChunksCount;
            this.m_BytesToRead = this.m_Specs.m_FileSize;

            // The transfer runs on its own thread, but Join waits for it at once. ReadBytes
            // therefore returns only after the transfer delegate has returned.
            Thread th = new Thread(this.GetFileRapidTransfer);
            th.Start(true);
            th.Join();
            th = null;

            // A result of any other length gives null instead of partial data. For example, 1000
            // bytes received out of 1056 expected returns null.
            if (this.m_FileDataList.Count == this.m_Specs.m_FileSize)
            {
                return this.m_FileDataList.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Inicjalizacja transferu szybkiego
        /// </summary>
        /// <param name="path"></param>
        /// <param name="seekPosition"></param>
        /// <param name="bytesToRecieve"></param>
        /// <returns></returns>
        private FileChunkSpecs GetFileRapidInitialize(string path, uint seekPosition, uint bytesToRecieve)
        {
            // A null or empty path throws here, before anything is sent.
            if (path == null || path == string.Empty)
            {
                throw new NullReferenceException("[SerialAccessCommand]->GetFileRapidInitialize : path parameter is null or empty!");
            }

            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // Size (must be here !)
            bw.Write((byte)'K');
            bw.Write((byte)'H'); //KH - Kommand Hand Shake
            // seekPosition is unsigned, so the form depends on bytesToRecieve alone. A nonzero
            // count sends 's' followed by the position and the count as two little-endian 4-byte
            // values. A count of zero sends the short form 'I'.
            if (seekPosition >= 0 && bytesToRecieve > 0)
            {
                bw.Write((byte)'s'); //Position and lenght specified
                bw.Write(seekPosition);
                bw.Write(bytesToRecieve);
            }
            else
            {
                bw.Write((byte)'I'); //Short form for complete read file
            }
            // BinaryWriter.Write(string) writes a length prefix (one byte for lengths up to 127)
            // and then the UTF-8 bytes. For example, "A:f" is written as 0x03 'A' ':' 'f'.
            bw.Write(path);
            byte[] data = s.ToArray();
            // The size byte counts the bytes that follow it. For the 's' form with "A:f" the frame
            // is 16 bytes, so 15 is stored.
            data[0] = (byte)(data.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(data), new[] { 1, 10 }, true);
            // A usable reply starts with 'S' and a success status. It then holds the file size in
            // 4 bytes at offset 2 and the chunk count in 2 bytes at offset 6, both read with
            // BitConverter.
            if (ret != null && (byte)'S' == ret[0])
            {
                if (ret[1] == (byte)DOSStatus.STATUS_SUCCESS)
                {
                    uint fileSize = BitConverter.ToUInt32(ret, 2);//fileSize in bytes
                    ushort chunksCount = BitConverter.ToUInt16(ret, 6);//chunks count
                    return new FileChunkSpecs(fileSize, chunksCount);
                }
            }
            return null;
        }

        /// <summary>
        /// Transfer szybki
        /// </summary>
        /// <param name="data"></param>
        private void GetFileRapidTransfer(object data)
        {
            bool lockThread = (bool)data;

            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // Size (must be here !)
            bw.Write((byte)'K');
            bw.Write((byte)'H'); //KH - Kommand Hand Shake
            // 'T' takes no arguments. The delegate hands the reply data to ReadCallback instead of
            // returning it here.
            bw.Write((byte)'T'); //T - Transfer facility only response no other way
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size (must be here !)

            // The parser state is reset before the request goes out. This stops leftover bytes
            // from an earlier transfer being read as the start of this one, and restarts chunk
            // numbering at 0.
            this.m_ResponseQueue.Clear();
            this.m_ChunkNumber = 0;

            this.m_QueryWithProgress.Invoke(this.m_SerialPort, Crc.Add(dat), this.ReadCallback);
        }

        /// <summary>
        /// Appends newly received bytes to m_ResponseQueue and consumes whole frames from its
        /// front. It returns true only after a valid three-byte 'T' terminator; every other path
        /// returns false.
        /// </summary>
        private bool ReadCallback(byte[] data)
        {
            foreach (byte b in data)
            {
                this.m_ResponseQueue.Enqueue(b);
            }

            while (this.m_ResponseQueue.Count >= 3)
            {
                // Once a full frame is buffered, the first 139 bytes are checked. A good frame is
                // parsed. A bad one loses only its first byte, so the next pass tries again one
                // byte later until the queue lines up with a frame boundary.
                if (this.m_ResponseQueue.Count >= FRAME_LENGHT)
                {
                    if (Crc.CheckAndTrim(this.m_ResponseQueue.ToArray(), 0, FRAME_LENGHT) != null)
                    {
                        lock (this.m_FileDataList)
                        {
                            // The header fields are read in wire order: reply letter, status, the
                            // two chunk-number bytes combined with BitConverter, and the data
                            // length.
                            byte id = this.m_ResponseQueue.Dequeue();
                            var dosStatus = (DOSStatus)this.m_ResponseQueue.Dequeue();
                            var chunkNumberBytes = new byte[2];
                            chunkNumberBytes[0] = this.m_ResponseQueue.Dequeue();
                            chunkNumberBytes[1] = this.m_ResponseQueue.Dequeue();
                            var chunkNumber = BitConverter.ToUInt16(chunkNumberBytes, 0);
                            var dataLen = this.m_ResponseQueue.Dequeue();

                            if (id != (byte)'D')
                            {
                                this.ErrorHandle("[ReadCallback] Bad answer ID!");
                            }

                            if (dosStatus != DOSStatus.STATUS_SUCCESS)
                            {
                                this.ErrorHandle("[ReadCallback] Bad DOS status!");
                            }

                            if (chunkNumber != this.m_ChunkNumber)
                            {
                                this.ErrorHandle("[ReadCallback] Bad chunk number!");
                            }

                            if (dataLen == 0)
                            {
                                this.ErrorHandle("[ReadCallback] Bad data part size!");
                            }

                            // All 132 data slots are dequeued whatever dataLen says, which keeps
                            // the queue aligned on the next frame. Only the first dataLen bytes
                            // are kept; for example, a last chunk with dataLen 36 keeps 36 bytes
                            // and drops 96.
                            var dataPart = new byte[dataLen];

                            for (int i = 0; i < ChunkSize; i++)
                            {
                                if (i < dataLen)
                                {
                                    dataPart[i] = this.m_ResponseQueue.Dequeue();
                                }
                                else
                                {
                                    this.m_ResponseQueue.Dequeue();
                                }
                            }

                            // The two trailing bytes were already checked by Crc.CheckAndTrim and
                            // are discarded here.
                            this.m_ResponseQueue.Dequeue();//CRC 
                            this.m_ResponseQueue.Dequeue();//CRC

                            this.m_FileDataList.AddRange(dataPart);
                            // The expected chunk number and the remaining byte count advance only
                            // after the frame's data has been stored.
                            this.m_ChunkNumber++;
                            this.m_BytesToRead -= dataLen;
                        }
                    }
                    else
                    {
                        this.m_ResponseQueue.Dequeue();
                    }
                }
                else if (this.m_ResponseQueue.Count == 3)
                {
                    // A three-byte queue may be the terminator, which must pass the CRC check. A
                    // valid 'T' ends the transfer, but it reports 100% only when every announced
                    // byte has arrived.
                    var dataPart = Crc.CheckAndTrim(this.m_ResponseQueue.ToArray(), 0, 3);
                    if (dataPart != null)
                    {
                        if ((byte)'T' == dataPart[0])
                        {
                            if (this.m_BytesToRead > 0)
                            {
                                this.ErrorHandle("[ReadCallback] Termination before all data received!");
                                return true;
                            }
                            else
                            {
                                this.UpdateProgress(100);
                                return true;
                            }
                        }

                        // Three bytes that are not the terminator begin a data frame: wait for
                        // the rest of it.
                        break;
                    }
                    else
                    {
                        // Three bytes that fail the check stay queued. More data must arrive
                        // before they can be read as part of a 139-byte frame.
                        this.UpdateProgress(this.GetReadProgress());
                        return false;
                    }
                }
                else
                {
                    // Between 4 and 138 bytes is part of a frame, so the method waits for more.
                    this.UpdateProgress(this.GetReadProgress());
                    return false;
                }
            }

            this.UpdateProgress(this.GetReadProgress());
            return false;
        }

        private int GetReadProgress()
        {
            if (this.m_Specs != null && this.m_Specs.m_ChunksCount != 0)
            {
                // Progress is completed chunks over announced chunks; for example, 5 of 8 gives
                // 500 / 8 = 62. It is held at 99 so that only the terminator reports 100, and an
                // announced count of 0 reports 0.
                int progress = (this.m_ChunkNumber * 100) / this.m_Specs.m_ChunksCount;
                if (progress >= 100)
                {
                    progress = 99;
                }

                return progress;
            }

            return 0;
        }

        private void UpdateProgress(int progress)
        {
            if (this.m_ProgressCallback != null)
            {
                this.m_ProgressCallback(progress);
            }
        }

        private void ErrorHandle(string description)
        {
        }

        /// <summary>
        /// Returns false without sending anything when the path is null or empty, or the data is
        /// null or empty. Otherwise it sends a start frame, then the data frames, then an end
        /// frame. The first failing frame stops the upload, and no end frame follows it.
        /// </summary>
        public bool PutFile(string path, byte[] data)
        {
            if (path != null && path != "" && data != null && data.Length > 0)
            {
                if (this.PutFileBegin(path))
                {
                    int lenght = data.Length;
                    int index = 0;
                    ushort chunk = 0;
                    bool success = true;
                    while (lenght > 0 && success != false)
                    {
                        // Each frame carries up to 132 bytes. For example, 300 bytes go out as
                        // chunks 0, 1 and 2 holding 132, 132 and 36 bytes.
                        byte[] currentChunk = new byte[(lenght > ChunkSize) ? ChunkSize : lenght];
                        for (int i = 0; i < currentChunk.Length; i++)
                        {
                            currentChunk[i] = data[index++];
                            lenght--;
                        }

                        success = this.PutFileContinue(chunk++, currentChunk);
                    }

                    if (success && this.PutFileEnd())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool PutFileBegin(string path)
        {
            // Each path character is cut to its low byte, one byte per character, with no length
            // prefix or terminator.
            byte[] data = new byte[path.Length];
            int i = 0;
            foreach (char c in path)
            {
                data[i++] = (byte)c;
            }

            return this.PutFile('S', 0, data);
        }

        private bool PutFileContinue(ushort chunkNumber, byte[] data)
        {
            return this.PutFile('T', chunkNumber, data);
        }

        private bool PutFileEnd()
        {
            return this.PutFile('A', 0, null);
        }

        private bool PutFile(char command, ushort chunkNumber, byte[] data)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K'); //KP - Kommand PUT
            bw.Write((byte)'P');
            bw.Write((byte)command); // S - START, T - TRANSFER, A - Koniec
            // After the size byte the frame holds 'K', 'P', the step letter, a one-byte data
            // length, the chunk number as 2 little-endian bytes, then the data. The end frame has
            // length 0 and no data.
            bw.Write((byte)(data == null ? 0 : data.Length)); //Size of data part
            bw.Write(chunkNumber); //Index of transfer part
            if (data != null)
            {
                bw.Write(data); //Data
            }

            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 3 }, true);
            // Success is judged by the first reply byte alone, compared with
            // DOSStatus.STATUS_SUCCESS.
            if (ret != null && ret[0] == (byte)DOSStatus.STATUS_SUCCESS)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the path, zero-terminated, and decodes one directory entry from the reply. It
        /// returns null when the query fails or when the reply's name length is 0.
        /// </summary>
        public Entry ListDirectory(string path)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');//KL - Kommand Listing
            bw.Write((byte)'L');
            if (path != null && path != "")
            {
                foreach (char c in path)
                {
                    // BinaryWriter.Write(char) writes the character's UTF-8 bytes, which is one
                    // byte for an ASCII character.
                    bw.Write(c); //Path
                }
            }

            bw.Write((byte)0);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 24 }, true);
            if (ret != null && ret[0] == (byte)DOSStatus.STATUS_SUCCESS)
            {
                //success
                //convert to Entity

                byte lenght = 0;
                var entityName = "";
                ushort size = 0;

                // The reply holds the status at 0, the name length at 1, a 16-byte name field at 2
                // to 17, the size at 18 and 19, the type at 20 and the permission at 21.
                lenght = ret[1]; //read lenght

                if (lenght > 0) //- error or end of directory
                {
                    // Only the first lenght characters of the 16-byte field make up the name, and
                    // any length above 16 keeps all 16.
                    for (int i = 0; i < 16; i++)
                    {
                        char character = (char)ret[i + 2];
                        if (i < lenght)
                        {
                            entityName += character;
                        }
                    }

                    size = BitConverter.ToUInt16(ret, 18);

                    var type = (EntryType)ret[20];
                    var permission = (Permission)ret[21];
                    Entry entry = new Entry(entityName, type, permission);

                    // A directory that reports size 0 is flagged Empty. For other entries the size
                    // is not stored.
                    if (type == EntryType.ENTRY_DIRECTORY && size == 0)
                    {
                        entry.Empty = true;
                    }

                    return entry;
                }
            }

            return null;
        }

        public bool CreateDir(string path)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');
            bw.Write((byte)'T'); //Creating directory
            if (path != null && path != "")
            {
                // ":/" is reduced to ":" before sending, so "A:/logs" goes out as "A:logs"
                // followed by a zero byte.
                path = path.Replace(":/", ":");
                foreach (char c in path)
                {
                    bw.Write(c);
                }
            }

            bw.Write((byte)0);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 3 }, true);
            if (ret != null)
            {
                if (ret[0] == (byte)DOSStatus.STATUS_SUCCESS)
                {
                    return true;
                }
            }

            return false;
        }

        public bool Delete(string path)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');
            bw.Write((byte)'M'); //Deleting directory
            if (path != null && path != "")
            {
                // The path is rewritten the same way as in CreateDir, then zero-terminated.
                path = path.Replace(":/", ":");
                foreach (char c in path)
                {
                    bw.Write(c);
                }
            }

            bw.Write((byte)0);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 3 }, true);
            if (ret != null)
            {
                if (ret[0] == (byte)DOSStatus.STATUS_SUCCESS)
                {
                    return true;
                }
            }

            return false;
        }

        public bool Erase()
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');
            bw.Write((byte)'E'); //Erase command
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 1 }, true);
            // Erase, FormatPartition, GetDiscInfo and the page-chunk commands count a reply as
            // success when its first byte is 6. They do not compare it with DOSStatus.
            return ret != null && ret[0] == 6;
        }

        /// <summary>
        /// Format disc
        /// </summary>
        public bool FormatPartition(char discLabel, char partitionLabel)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');//Kommand FOrmat
            bw.Write((byte)'F');
            // The disc label and the partition label are each sent as the low byte of the char.
            bw.Write((byte)discLabel);
            bw.Write((byte)partitionLabel);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 1 }, true);
            return ret != null && ret[0] == 6;
        }

        /// <summary>
        /// Get disc informations
        /// </summary>
        public class DiscInfo
        {
            public uint m_PagesCount;
            public uint m_PageSize;
        }

        public DiscInfo GetDiscInfo(char discLabel)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');//Kommand Info
            bw.Write((byte)'I');
            bw.Write((byte)discLabel);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 1 }, true);
            if (ret != null && ret[0] == 6)
            {
                // The page count comes from reply bytes 1 to 4 and the page size from bytes 5 to
                // 8, both read with BitConverter.
                return new DiscInfo {m_PagesCount = BitConverter.ToUInt32(ret, 1), m_PageSize = BitConverter.ToUInt32(ret, 5)};
            }

            return null;
        }

        public byte[] GetDiscPageChunk(char discLabel, uint page, uint chunk)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');//Get chunk
            bw.Write((byte)'D');
            bw.Write((byte)discLabel);
            // The page number is sent as 2 bytes and the chunk index as 1 byte. So page 65536 is
            // sent as 0, and so is chunk 256.
            bw.Write((ushort)page);
            bw.Write((byte)chunk);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 135 }, false);
            // Only a reply of exactly 135 bytes that starts with 6 is accepted. Bytes 1 to 132 are
            // the chunk data, and the last two bytes are not copied.
            if (ret != null && ret.Length == 135 && ret[0] == 6)
            {
                byte[] retData = new byte[ChunkSize];
                Array.Copy(ret, 1, retData, 0, retData.Length);
                return retData;
            }

            return null;
        }

        public bool SetPageChunk(char discLabel, uint page, uint chunk, byte[] data)
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');//Set chunk
            bw.Write((byte)'p');
            bw.Write((byte)discLabel);
            bw.Write((ushort)page);
            bw.Write((byte)chunk);
            // Exactly ChunkSize bytes are sent from data. A shorter array makes BinaryWriter
            // throw, and a longer one is cut to 132 bytes.
            bw.Write(data, 0, ChunkSize);
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 1 }, false);
            return ret != null && ret[0] == 6;
        }

        /// <summary>
        /// Size of the data part of <see cref="SDS"/> chunk
        /// </summary>
        public static int ChunkSize
        {
            get
            {
                // Two chunks make the 264-byte page of FullwypasRaw, and eight make the 1056-byte
                // page of FullwypasRawDataFlashPageAccess.
                return 132;
            }
        }

        public ushort GetEpoch()
        {
            MemoryStream s = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write((byte)0x00); // SIZE
            bw.Write((byte)'K');//Epoch command
            bw.Write((byte)'l');
            byte[] dat = s.ToArray();
            dat[0] = (byte)(dat.Length - 1); //Size
            byte[] ret = this.m_Query(this.m_SerialPort, Crc.Add(dat), new[] { 1 + 1 + 2 }, true);

            if (ret != null)
            {
                // The epoch is read from the first two reply bytes. A failed query returns 0, so a
                // result of 0 cannot be told apart from an epoch of 0.
                return BitConverter.ToUInt16(ret, 0);
            }

            return 0;
        }
    }
}
