namespace Telbetor
{
    /// <summary>
    /// Meter models. AUTO (0) means any model. Model names in meter files have their dashes
    /// dropped before Enum.Parse, so those spellings are aliases of the models: a PAT-80x file
    /// names its family.
    /// </summary>
    public enum MeterModel
    {
        AUTO = 0,
        None,
        Demo,
        Unknown,
        MPI_530,
        PAT_800,
        PAT_800A,
        PAT_801,
        PQM702,
        ES_TESTERxS,
        ES_TESTERxiP,
        ES_TESTERxCP,
        PAT200,
        PAT210,
        PAT300,
        PAT80X,

        MPI530 = MPI_530,
        PAT800 = PAT80X,
        PAT800A = PAT80X,
        PAT801 = PAT80X,
    }

    /// <summary>
    /// Memory kinds of a meter. Each meaning has one value; the other names are the spellings
    /// the parsers and pages use for it.
    /// </summary>
    public enum MemoryType
    {
        Bank = 1,
        Cell = 2,
        Logger = 3,
        client = 4,
        snapshot = 5,
        settingSet = 6,

        TABELA = Bank, REGULAR = Bank, FirstTestMemory = Bank, Primary = Bank,
        BUFOR1SEK = Cell, WSPOLNA = Cell, SecondTestMemory = Cell,
        DZIENNIK_ZDARZEN = Logger, LOGGER = Logger, FirstLoggerMemory = Logger,
        DANE_KLIENTA = client, CLIENTS = client, FirstTreeMemory = client,
        ZRZUTY_SNAPSHOT = snapshot, SNAPSHOT = snapshot, FirstIncoprMemory = snapshot,
        DANE_KONFIGURACYJNE = settingSet, Configuration = settingSet,
    }

    /// <summary>
    /// What a meter reports about a connection test.
    /// </summary>
    public enum ErrorID
    {
        NoError = 0,
        ErrorMeterSoftOld,
        userConflict1_8005_60A1,
    }
}
