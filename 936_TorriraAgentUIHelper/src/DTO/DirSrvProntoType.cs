/*
 * Gives each DirSrvProntoType value an explicit code; 9 and 10 are not used, so the values run 1
 * to 8 and then 11 to 15.
 */
namespace Torrira.Agent.UIHelper.DTO
{
    public enum DirSrvProntoType
    {
        Predictive = 1,
        NonPredictive = 2,
        Preview = 3,
        Expert = 4,
        RemoteAgent = 5,
        Ivr = 6,
        Blend = 7,
        Monitoring = 8,
        OutivrMm = 11,
        InivrMm = 12,
        RemoteAgentOutbound = 13,
        Hybrid = 14,
        Manual = 15,
    }
}
