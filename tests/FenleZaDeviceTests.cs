/*
 * Exercises the FenleZa file-system access classes: a serial command object built on a device port
 * and the example program's query functions, a flash page reader on top of it, the CRC helper for
 * replies, and the SDS file storage. Each test builds its own objects, so no state is shared
 * between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using FenleZa.FileSystem;
using FenleZa.FileSystem.FileSystemSerialAccess;
using FenleZa.FileSystem.SDS;
using FenleZaExample;
using Telbetor;
using Xunit;

public class FenleZaDeviceTests
{
    [Fact]
    public void FileGoesToTheDeviceOverTheSerialLinkAndComesBack()
    {
        SerialAccessCommand device = new SerialAccessCommand(new SerialDevice.DevicePort(), Program.SimpleQuery, Program.QueryWithCallback);
        // The cast wraps, so the 300 bytes are 0 to 255 followed by 0 to 43.
        byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
        Assert.True(device.CreateDir("A:/D"));
        Assert.True(device.PutFile("A:/D/F", data));
        // Offset 0 with length 0 reads the whole file; offset 140 with length 20 gives bytes 140
        // to 159.
        Assert.Equal(data, device.ReadBytes("A:/D/F", 0, 0));
        Assert.Equal(data.Skip(140).Take(20), device.ReadBytes("A:/D/F", 140, 20));
        Entry entry = device.ListDirectory("A:/D");
        Assert.Equal("F", entry.Name);
        // Listing an empty path gives null, and so does reading the file after it is deleted.
        Assert.Null(device.ListDirectory(""));
        Assert.True(device.Delete("A:/D/F"));
        Assert.Null(device.ReadBytes("A:/D/F", 0, 0));
    }

    [Fact]
    public void PageWhoseChunkReadFailsMidwayIsNoPage()
    {
        int queries = 0;
        // The fourth query throws; ReadPage must turn that failure into a null page rather than
        // return part of one.
        SerialAccessCommand device = new SerialAccessCommand(new SerialDevice.DevicePort(),
            (port, query, expected, crc) => ++queries == 4 ? throw new IOException("link lost") : Program.SimpleQuery(port, query, expected, crc), Program.QueryWithCallback);
        Assert.Null(new FullwypasRawDataFlashPageAccess(device).ReadPage("A", 5));
    }

    [Fact]
    public void CorruptedReplyIsRefusedByItsCrc()
    {
        byte[] frame = Crc.Add(new byte[] { 2, (byte)'K', (byte)'l' });
        Assert.Equal(new byte[] { 2, (byte)'K', (byte)'l' }, Crc.CheckAndTrim(frame, 0, frame.Length));
        // Flipping one bit of the payload makes CheckAndTrim return null instead of the trimmed
        // bytes.
        frame[1] ^= 1;
        Assert.Null(Crc.CheckAndTrim(frame, 0, frame.Length));
    }

    [Fact]
    public void FileGoesToTheSdsStorageAndComesBack()
    {
        // A fresh random directory under the temp path keeps each run's SDS storage apart.
        Environment.SetEnvironmentVariable("SDS_DISC", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        SDSFile sds = new SDSFile();
        Assert.True(sds.WriteAllBytes("A:/N.TXT", Encoding.ASCII.GetBytes("meter note")));
        Assert.True(sds.Exists("A:/N.TXT"));
        Assert.Equal(Permission.PERM_READ | Permission.PERM_WRITE, sds.GetPermission("A:/N.TXT"));
        // Offset 6, length 4 of "meter note" is "note".
        Assert.Equal("note", Encoding.ASCII.GetString(sds.ReadBytes("A:/N.TXT", 6, 4)));
        Assert.True(sds.Delete("A:/N.TXT"));
        Assert.False(sds.Exists("A:/N.TXT"));
    }
}
