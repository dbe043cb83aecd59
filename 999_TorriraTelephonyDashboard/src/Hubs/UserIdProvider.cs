/*
 * Uses the authenticated principal's Identity.Name as each connection's SignalR user id.
 */
using Microsoft.AspNetCore.SignalR;

namespace Torrira.Telephony.Dashboard.Hubs;

public class UserIdProvider : IUserIdProvider
{
    public string GetUserId(HubConnectionContext connection)
    {
        return connection.User.Identity.Name;
    }
}
