/*
 * Runs a background loop that reads the notification cache every EventsRefreshRateSeconds and
 * broadcasts whatever it holds to all ProntoEventHub clients as "notifications". The notifications
 * are added by NotificationsController, and the loop shares its refresh interval with
 * EventsDispatcher. Send errors are caught inside SendNotificationsToClient, so one failed pass
 * does not stop the loop.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Options;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model;

namespace Torrira.Telephony.Dashboard.Hubs;

public class NotificationsDispatcher : BackgroundService
{
    private readonly IHubContext<ProntoEventHub> hub;
    private readonly DashboardOptions options;
    private readonly ILogger logger;
    private readonly ICache<NotificationData> cache;

    public NotificationsDispatcher(IOptions<DashboardOptions> options, ILogger<NotificationsDispatcher> logger, IHubContext<ProntoEventHub> hub, ICache<NotificationData> cache)
    {
        this.options = options.Value;
        this.logger = logger;
        this.hub = hub;
        this.cache = cache;
    }

    public override Task StartAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("Starting notifications dispatcher");
        return base.StartAsync(cancellationToken);
    }

    public override Task StopAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("Stopping notifications dispatcher");
        return base.StopAsync(cancellationToken);
    }

    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            await SendNotificationsToClient();
            // The delay takes the stopping token, so shutdown ends the loop without waiting out
            // the interval.
            await Task.Delay(TimeSpan.FromSeconds(options.EventsRefreshRateSeconds), cancellationToken);
        }
    }

    private async Task SendNotificationsToClient()
    {
        try
        {
            // Taken once: the cache hands each notification out a single time, so a second
            // enumeration (Any, then the send) would find the first one gone.
            var notifications = cache.GetAll().ToArray();
            // An empty read sends nothing, so idle passes produce no client message.
            if (notifications.Any())
            {
                await hub.Clients.All.SendAsync("notifications", notifications);
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error sending messages to client");
        }
    }
}
