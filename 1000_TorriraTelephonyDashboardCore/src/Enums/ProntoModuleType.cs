/*
 * Dialing modes of a module, held in Module.ProntoModuleType and ModuleItem.Type.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum ProntoModuleType
    {
        Unknown = 0,
        Predictive = 1,
        NonPredictive = 2,
        Preview = 3,
        RemoteAgent = 5,
        Expert = 4,
        IVR = 0x06,
        Monitoring = 8,
        IVRMMOutbound = 11,
        IVRMMInbound = 12,
        RemoteAgentOutbound = 13,
        Hybrid = 14,
        Manual = 15,
        ListCleaning = 16,
        ACD = 99,
        /// <summary>
        /// Blend is 7 though listed last; members run out of order, and 9 and 10 are unused.
        /// </summary>
        Blend = 7
    }
}
