/*
 * Numeric codes for inbound-call tracking, with EventCall values grouped by stage; each leave or
 * disconnect code is its enter or connect code plus one, for example ENTER_IVR 110 and LEAVE_IVR
 * 111.
 */
namespace Torrira.Reporting.InboundCalls
{
    /// <summary>
    /// Numbering starts at 1, so default(CallManaged) is 0, which names no member.
    /// </summary>
    public enum CallManaged
    {
        NEW_CALL_MANAGED = 1,
        NEW_IVR_MANAGED = 2,
        NEW_ACD_MANAGED = 3,
        NEW_AGENT_MANAGED = 4
    }

    public enum EventCall
    {
        NEW_CALL = 0,
        END_CALL = 1,
        CALLER_HANG = 2,
        CPA_COMPLETED = 10,
        ENTER_IVR = 110,
        LEAVE_IVR = 111,
        ENTER_ACD = 120,
        LEAVE_ACD = 121,
        CONNECT_AGENT = 210,
        DISCONNECT_AGENT = 211,
        CONNECT_LINE = 220,
        DISCONNECT_LINE = 221
    }

    public enum typeOfCall
    {
        CALL_INBOUND = 0,
        CALL_OUTBOUND = 1
    }
}
