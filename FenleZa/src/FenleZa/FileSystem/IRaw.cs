/*
 * Declares page-level access to a disc named by a path: getting its page count and page size
 * through out parameters, and reading or writing one numbered page.
 */
using System;

namespace FenleZa.FileSystem
{
    public interface IRaw
    {
        uint GetFirstPageNumberOfRaw(string discPath);


        bool GetDiscInfo (string discPath, out UInt32 pageCount, out UInt32 pageSize);

        byte[] ReadPage(string discPath, UInt32 pageNumber);
        bool WritePage(string discPath, UInt32 pageNumber, byte[] data);

    }
}
