using System.Web.SessionState;

namespace Torrira.Common.SessionID
{
    /// <summary>
    /// The application's session id manager, created once at start (Global.Application_Start).
    /// </summary>
    public class TorriraSessionId : SessionIDManager
    {
    }
}
