/*
 * Numeric codes for what an agent is doing, from pause and waiting through wrap-up, connected
 * calls and expert talks; values are fixed from 0 to 16.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum AgentState
    {
        NotUsed = 0,
        InPause = 1,
        Waiting = 2,
        AcdWaiting = 3,
        WrapUp = 4,
        TerminateCall = 5,
        Connected = 6,
        ExpertReserved = 7,
        TalkWithExpert = 8,
        ExpertTalkWithAgent = 9,
        ConnectedAdvanced = 10,
        OnHoldAdvanced = 11,
        WaitingRequest = 12,
        InVmUserMenu = 13,
        BlendReassigning = 14,
        OnKeep = 15,
        DialOnly = 16
    }
}
