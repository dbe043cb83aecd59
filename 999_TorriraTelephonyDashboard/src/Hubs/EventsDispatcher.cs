/*
 * Runs a background loop that polls the events cache for entries updated since the previous pass.
 * It maps them to client Items and broadcasts them to every ProntoEventHub client as
 * "eventsArrived". Passes repeat every EventsRefreshRateSeconds until the host stops. When a pass
 * fails, it is logged and lastUpdate is left unchanged, so the next pass asks again for the same
 * window.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Options;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Hubs;

public class EventsDispatcher : BackgroundService
{
    private readonly DashboardOptions options;
    private readonly ILogger logger;
    private readonly IHubContext<ProntoEventHub> hub;
    private readonly IMapper<EventData, Item> mapper;
    private readonly IEventsCache cache;

    public EventsDispatcher(IOptions<DashboardOptions> options, ILogger<EventsDispatcher> logger, IHubContext<ProntoEventHub> hub,
        IMapper<EventData, Item> mapper, IEventsCache cache)
    {
        this.options = options.Value;
        this.logger = logger;
        this.hub = hub;
        this.mapper = mapper;
        this.cache = cache;
    }

    public override Task StartAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("Starting events dispatcher");
        return base.StartAsync(cancellationToken);
    }

    public override Task StopAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("Stopping events dispatcher");
        return base.StopAsync(cancellationToken);
    }

    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        // The first pass asks only for updates since the loop began.
        var lastUpdate = DateTime.UtcNow;
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await SendEventsToClient(lastUpdate);
                lastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error sending events to client. Last update: {lastUpdate}", lastUpdate);
            }
            // The delay takes the stopping token, so shutdown cancels the wait instead of sitting
            // out the interval, and the cancellation ends ExecuteAsync.
            await Task.Delay(TimeSpan.FromSeconds(options.EventsRefreshRateSeconds), cancellationToken);
        }
    }

    private async Task SendEventsToClient(DateTime lastUpdate)
    {
        var rawData  = cache.GetUpdated(lastUpdate);
        if (rawData.Any())
        {
            // Entries for which the mapper returns null are dropped before sending.
            var mappedData = rawData.Select(e => mapper.Map(e)).Where(e => e is not null);
            await hub.Clients.All.SendAsync("eventsArrived", mappedData);

        }
    }
}
