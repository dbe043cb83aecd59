/*
 * Enumerations of service commands and service kinds; each begins with UNKNOWTYPE at -1, so the
 * members after it count up from 0.
 */
namespace DrameVio
{
    public enum TORRIRA_SERVICE_COMMAND
    {
        UNKNOWTYPE=-1,
        START,
        STOP,
        REMOVE,
        ADD,
    }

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
    }
}
