namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Each value stands for one capability flag, not a bit mask, so values cannot be combined.
    /// </summary>
    public enum ModuleEnabled
    {
        NO_MODULE = 0,
        ENABLED_CATI = 1,
        ENABLED_CAPI = 2,
        ENABLED_CAWI = 3,
        ENABLED_A4S = 4,
        ENABLED_PRONTO = 5,
        ENABLED_MANUAL = 6,
        ENABLED_ANY = 7,
        HAS_WEBSURVEY = 8
    }

    /// <summary>
    /// Numbers differ from ModuleEnabled, for example CAPI is 3 here but 2 there; do not cast
    /// between them.
    /// </summary>
    public enum ModuleType
    {
        Unknown = 0,
        CATI = 1,
        CAWI = 2,
        CAPI = 3,
        A4S = 4,
        Pronto = 5,
        ACD = 6,
        AcdManual = 7,
        Manual = 8,
        AcdAll = 9,
        /// <summary>
        /// A module of the system's Pronto group (blend, expert, monitoring, remote agent), as the system
        /// module lists give them; new value, no other list has it.
        /// </summary>
        SystemModule = 10,
    }
}
