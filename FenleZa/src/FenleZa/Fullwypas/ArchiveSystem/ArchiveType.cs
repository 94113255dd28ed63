/*
 * Enumerates the archive kinds; because NOT_SET is declared last it holds 15, so a
 * default-initialised ArchiveType is COEF rather than NOT_SET.
 */
using System.Runtime.InteropServices;
using FenleZa;
using FenleZa.Fullwypas.CharacterConversion;

namespace FenleZa.Fullwypas.ArchiveSystem
{
    #region Structures

    #region enums

    /// <summary>
    /// ComVisible(false) keeps this enum out of what is exposed to COM clients.
    /// </summary>
    [ComVisible(false)]
    public enum ArchiveType
    {
        COEF,
        SETG,
        LOCA,
        MEMD,
        MUSR,
        MOBJ,
        MPOI,
        MEAS,
        REGA,
        REGS,
        REGM,
        DSCM,
        DSCA,
        CNMD,
        CNST,
        NOT_SET
    }

    #endregion //end enums

    #region General Structures


    #endregion // end General structures

    #region Measurement Structures

    #endregion // Measurement structures

    #endregion // end
}
