/*
 * Line states held in LineItem.State, written in hex to match raw codes.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum LineState
    {
        NotUsed = 0x00,
        Free = 0x01,
        Dialing = 0x02,
        DialCompleted = 0x03,
        Connected = 0x04,
        Analysed = 0x05,
        CallerOnHold = 0x06,
        RemoteAgentWaitingAnswer = 0x07,
        RemoteAgentConnected = 0x08,
        RemoteOutboundAgentConnected = 0x09,
        SupervisorWaitingAnswer = 0x0a,
        SupervisorConnected = 0x0b,
        IvrWaitingAnswer = 0x0c,
        IvrConnected = 0x0d,
        AdvancedOnHook = 0x0e,
        NeedPhoneNumber = 0x0f,
        VmUserMenuConnected = 0x10,
        IvrInAcdQueue = 0x11,
        IvrmmWaitingAnswer = 0x12,
        IvrmmConnected = 0x13,
        NisfilterConnected = 0x14,
        /// <summary>
        /// Codes jump from 0x14 (20) to 0x5a (90); a cast from a value between gives an unnamed
        /// enum value.
        /// </summary>
        PlayingStartSignal = 0x5a,
        Ringing = 0x5b,
        HangingUp = 0x5c,
        /// <summary>
        /// Reset and Down are 98 and 99, skipping 0x5d to 0x61.
        /// </summary>
        Reset = 0x62,
        Down = 0x63
    }
}
