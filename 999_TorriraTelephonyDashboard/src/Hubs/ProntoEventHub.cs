/*
 * A SignalR hub that accepts only Bearer-authenticated connections and defines no client-callable
 * methods; the dispatchers broadcast through it. It writes each connect and disconnect to the
 * console with the connection id.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;

namespace Torrira.Telephony.Dashboard.Hubs;

[Authorize(AuthenticationSchemes = "Bearer")]
public class ProntoEventHub : Hub
{
    public ProntoEventHub()
    {
    }

    public override async Task OnConnectedAsync()
    {
        Console.WriteLine("Client connected to ProntoEventHub: " + Context.ConnectionId);
        await base.OnConnectedAsync();
    }

    public override async Task OnDisconnectedAsync(Exception exception)
    {
        Console.WriteLine("Client disconnected from ProntoEventHub: " + Context.ConnectionId);
        await base.OnDisconnectedAsync(exception);
    }
}
