/*
 * Lists the status codes of the DOS file-system namespace, numbered from 0 in declaration order,
 * with STATUS_COUNT closing the list.
 */
using FenleZa.FileSystem;
using FenleZa.Fullwypas.ArchiveSystem;
using FenleZa.Fullwypas.CharacterConversion;

namespace FenleZa.FileSystem.DOS
{
    public enum DOSStatus {
        STATUS_OK,
        /// <summary>
        /// An alias sharing value 0 with STATUS_OK, so the STATUS_BUSY that follows is 1, not 2.
        /// </summary>
        STATUS_SUCCESS = STATUS_OK,
        STATUS_BUSY,
        STATUS_INVALIDARGUMENT,
        STATUS_NOTFOUND,
        STATUS_ALREADYEXISTS,
        STATUS_READONLYFS,
        STATUS_MAXLIMIT,
        STATUS_NOTAFILE,
        STATUS_NOTADIRECTORY,
        STATUS_CRCERROR,
        STATUS_INTEGRITYERROR,
        STATUS_NOMEMORY,
        STATUS_NOTSET,
        STATUS_INUSE,
        STATUS_IOERROR,
        STATUS_NODISKSPACE,
        STATUS_NOTOPEN,
        STATUS_TOOBIG,
        STATUS_NOTEMPTY,
        STATUS_ACCESSDENIED,
        STATUS_OBJECTREADONLY,
        /// <summary>
        /// Equals 21, the number of distinct codes declared above it.
        /// </summary>
        STATUS_COUNT
    } ;
}
