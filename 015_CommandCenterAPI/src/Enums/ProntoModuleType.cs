/*
 * Values are neither contiguous nor listed in numeric order: 9 and 10 have no member, and ACD
 * jumps to 99.
 */
namespace CommandCenter.API.Enums
{

    public enum ProntoModuleType
    {

        Unknown = 0,

        Predictive = 1,

        NonPredictive = 2,

        Preview = 3,

        IVR = 6,

        IVRMMOutbound = 11,

        IVRMMInbound = 12,

        Hybrid = 14,

        ListCleaning = 16,
        ACD = 99,

        Blend = 7,

        Expert = 4,

        Monitoring = 8,

        RemoteAgent = 5,

        RemoteAgentOutbound = 13,

        Manual = 15,

    }
}
