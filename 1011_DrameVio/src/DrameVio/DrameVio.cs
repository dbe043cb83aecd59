namespace DrameVio
{
    /// <summary>
    /// UNKNOWTYPE is -1, so START is 0 and the rest follow in order.
    /// </summary>
    public enum TORRIRA_SERVICE_COMMAND
    {
        UNKNOWTYPE=-1,
        START,
        STOP,
        REMOVE,
        ADD,
        // The names the configuration controls give the same commands.
        START_SERVICE = START, STOP_SERVICE = STOP, DELETE_SERVICE = REMOVE, TORRIRA_SERVICE_ADD = ADD
    }

    /// <summary>
    /// UNKNOWTYPE is -1, so DIRECTORYSERVER is 0 and the rest follow in order.
    /// </summary>
    public enum TORRIRA_SERVICE_TYPE
    {
        UNKNOWTYPE=-1,
        DIRECTORYSERVER,
        IVRMMSERVER,
        NUMBERSERVER,
        SERVNOA4SSERVER,
        PRONTOSERVER,
        VOXCOBRIDGESERVER,
        VOXCOTCPACONNECT,
        // The names the configuration controls give the same services.
        NA_GENERIC = UNKNOWTYPE, TORRIRA_TYPE_UNKNOWN = UNKNOWTYPE, TORRIRA_SERVICE_ANY = UNKNOWTYPE,
        DIRECTORY_SERVER = DIRECTORYSERVER, TORRIRA_SERVICE_MANAGER = DIRECTORYSERVER,
        NO_SERVER = NUMBERSERVER, TORRIRA_SERVICE_NO_SERVER = NUMBERSERVER,
        NO_A4S = SERVNOA4SSERVER, TORRIRA_SERVICE_A4S = SERVNOA4SSERVER,
        PRONTO_SERVER = PRONTOSERVER, TORRIRA_SERVICE_DIALER = PRONTOSERVER,
        TORRIRA_BRIDGE_SERVER = VOXCOBRIDGESERVER, TORRIRA_SERVICE_DATAMANAGER = VOXCOBRIDGESERVER,
    }
}
