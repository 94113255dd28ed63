/*
 * Provides raw page access through the SDS native layer. It opens a disc by its path, reports the
 * disc's page count and page size, and caches the first raw page number for the last disc path
 * queried. ReadPage and WritePage throw NotSupportedException at this level, and derived classes
 * override them to read blocks or pages.
 */
namespace FenleZa.FileSystem.SDS
{
    using System;
    using FenleZa.FileSystem.DOS;

    public abstract class SDSRaw : IRaw
    {
        /// <summary>
        /// uint.MaxValue marks the first raw page number as not read yet.
        /// </summary>
        protected uint m_FirstRawPageNumber = uint.MaxValue;
        protected string m_LastDiscPath = "";

        /// <summary>
        /// Both out values start at zero, so they are 0 if the disc cannot be opened. The result is
        /// true only when diskInfo returns STATUS_SUCCESS, and an exception also gives false.
        /// </summary>
        public bool GetDiscInfo(string discPath, out uint pageCount, out uint pageSize)
        {
            pageCount = 0;
            pageSize = 0;

            bool success = false;
            if (SDS.OpenDisc(discPath))
            {
                try
                {
                    DOSStatus dosStatus = (DOSStatus)SDS.diskInfo(discPath, out pageCount, out pageSize);

                    if (dosStatus == DOSStatus.STATUS_SUCCESS)
                    {
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                }
            }

            return success;
        }

        /// <summary>
        /// The value is cached per disc path; the path is recorded only on success, so a failed
        /// lookup is retried on the next call and gives uint.MaxValue.
        /// </summary>
        public uint GetFirstPageNumberOfRaw(string discPath)
        {
            if (this.m_LastDiscPath != discPath)
            {
                // Clearing before the lookup means the value cached for an earlier disc is never
                // returned for a new path.
                this.m_LastDiscPath = "";
                this.m_FirstRawPageNumber = uint.MaxValue;
                if (SDS.OpenDisc(discPath))
                {
                    try
                    {
                        uint firstRawPageNumber;
                        DOSStatus dosStatus = (DOSStatus)SDS.firstRawPageNumber(discPath, out firstRawPageNumber);

                        if (dosStatus == DOSStatus.STATUS_SUCCESS)
                        {
                            this.m_FirstRawPageNumber = firstRawPageNumber;
                            this.m_LastDiscPath = discPath;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            return this.m_FirstRawPageNumber;
        }

        /// <summary>
        /// SDSRawDOSBlockAccess overrides only ReadPage, so a call to its WritePage reaches the
        /// throw below.
        /// </summary>
        public virtual byte[] ReadPage(string discPath, uint pageNumber)
        {
            throw new NotSupportedException();
        }

        public virtual bool WritePage(string discPath, uint pageNumber, byte[] data)
        {
            throw new NotSupportedException();
        }
    }
}
