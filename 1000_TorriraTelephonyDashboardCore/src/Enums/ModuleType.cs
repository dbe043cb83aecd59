/*
 * Module kinds held in Module.Type, fixed from 0 to 9 with Unknown as 0.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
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
        AcdAll = 9
    }
}
