/*
 * Checks the byte forms of FenleZa archive headers and of the 9-bit character sets, along with two
 * small value types: progress within a range and text with subscripts. Every test builds its
 * values directly, with no device or file.
 */
using FenleZa;
using FenleZa.Fullwypas.ArchiveSystem;
using FenleZa.Fullwypas.CharacterConversion;
using Xunit;

public class FenleZaFormatTests
{
    [Fact]
    public void ArchiveHeaderGoesToSixteenBytesAndBack()
    {
        byte[] bytes = new ArchiveHeader(ArchiveType.MEAS, 2, 7, "MPI-530").GetBytes();
        Assert.Equal(16, bytes.Length);
        // The first eight bytes are the type as four ASCII letters, then version 2 and revision 7
        // as two bytes each with the high byte first.
        Assert.Equal(new byte[] { (byte)'M', (byte)'E', (byte)'A', (byte)'S', 0, 2, 0, 7 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(bytes, 8)));

        ArchiveHeader back = new ArchiveHeader(bytes);
        Assert.Equal(ArchiveType.MEAS, back.Type);
        Assert.Equal(2, (int)back.Version);
        Assert.Equal(7, (int)back.Revision);
        Assert.StartsWith("MPI-530", back.MeterDescription);
    }

    [Fact]
    public void HeaderReadTwiceFromTheSameBytesGivesTheSameFields()
    {
        byte[] bytes = new ArchiveHeader(ArchiveType.REGS, 0x0203, 17, "MPI-530").GetBytes();
        // The first parse is discarded; the second must still give version 0x0203, stored as bytes
        // 2 and 3, and revision 17, so a read does not depend on an earlier read of the same
        // array.
        new ArchiveHeader(bytes);
        ArchiveHeader again = new ArchiveHeader(bytes);
        Assert.Equal(0x0203, (int)again.Version);
        Assert.Equal(17, (int)again.Revision);
    }

    [Fact]
    public void ProgressIsThePositionWithinTheElementsRange()
    {
        ProgressElement element = new ProgressElement(100, 300);
        Assert.Equal(0, element.CurrentProgress);
        element.Update(200);
        // The range 100 to 300 is 200 wide, and position 200 is 100 into it, which is 50.
        Assert.Equal(50, element.CurrentProgress);
    }

    [Fact]
    public void TextWithSubscriptsFormatsAsItsJoinedPieces()
    {
        Assert.Equal("UL1", string.Format("{0}", new Telbetor.TextWithSubscripts("U", "L1")));
    }

    [Fact]
    public void NotSetHeaderIsSixteenZeros()
    {
        // NOT_SET writes all zeros whatever version, revision and description are given.
        Assert.Equal(new byte[16], new ArchiveHeader(ArchiveType.NOT_SET, 1, 1, "x").GetBytes());
    }

    [Theory]
    [InlineData(typeof(Character9bit_v1), "Zażółć gęślą jaźń 230 V")]
    [InlineData(typeof(Character9bit_v2), "Ăla ţara 1.5 A")]
    public void TextGoesToNineBitBytesAndBack(System.Type set, string text)
    {
        StringConverter converter = new StringConverter(set);
        // The text is stored in exactly 32 bytes and must decode to the same string, including the
        // Polish letters of the first set and the letters of the second.
        byte[] bytes = converter.GetSOSStringBytes(text, 32);
        Assert.Equal(32, bytes.Length);
        Assert.Equal(text, converter.ToString(bytes));
    }
}
