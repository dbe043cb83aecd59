/*
 * Result codes for a dialed call or line operation, held in LineItem.LastResult; some values are
 * implicit, some set directly, and some chained from the member before.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum CallResult
    {
        Success,
        Failure,
        NoDriver,
        TimeOut,
        Disconnect,
        Stopped,
        FileError,
        Busy,
        NoAnswer,
        NoRing,
        Answered,
        OperInter,
        Cancelled,
        NoResource,
        FncNotSupp,
        DoNotCall,
        AgentConnect,
        NoDialtone,
        FaxTone,
        AnsMachine,
        AnsPerson,
        ModemTone,
        UserTone1,
        UserTone2,
        UserTone3,
        UserTone4,
        UserTone5,
        /// <summary>
        /// Implicit numbering ends at UserTone5 = 26, so 27 and 28 have no member.
        /// </summary>
        NoBoard = 29,
        LineDown = 30,
        InvalidPhoneNo = 31,
        ErrInitDriver,		// Error while initializing the driver.
        DriverNoSupport,		// Just can't load/init because of un-supporting.
        DeviceMoSupport,		// Device mode no support
        IoActivity,				// user-defined, stops the light.
        /// <summary>
        /// Each value from here is the previous one plus one: IoActivity is 35, so this is 36 and
        /// Hangup is 39.
        /// </summary>
        OperInter34 = (IoActivity + 1),
        OperInter41 = (OperInter34 + 1),
        OperInter44 = (OperInter41 + 1),
        Hangup = (OperInter44 + 1),
        PhoneOff = (Hangup + 1),
        Reject = (PhoneOff + 1),
        NotDisturb = (Reject + 1),
        NetErr = (NotDisturb + 1),
        NoService = (NetErr + 1),
        NoRoute = (NoService + 1),
        /// <summary>
        /// Jumps by 14 from NoRoute (45) to 59, leaving 46 to 58 unnamed; ErrInternalError and
        /// LineReset follow at 60 and 61.
        /// </summary>
        IsdnCause25 = (NoRoute + 14),
        ErrInternalError = (IsdnCause25 + 1),
        LineReset = (ErrInternalError + 1),
        ErrUnknown = 255
    }
}
