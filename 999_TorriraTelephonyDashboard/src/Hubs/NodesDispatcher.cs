/*
 * Pushes the full node list to every hub client whenever the nodes cache raises CollectionChanged,
 * rather than polling. StartAsync subscribes the handler and StopAsync removes it; each skips its
 * step when its token is already cancelled. The handler is kept in a field so the same delegate
 * instance can be unsubscribed.
 */
using Microsoft.AspNetCore.SignalR;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model.API;
using System.Collections.Specialized;

namespace Torrira.Telephony.Dashboard.Hubs;

public class NodesDispatcher : IHostedService
{

    private readonly IHubContext<ProntoEventHub> hub;
    private readonly ILogger logger;
    private readonly INodesCache cache;
    private readonly NotifyCollectionChangedEventHandler onCacheUpdate;

    public NodesDispatcher(ILogger<NodesDispatcher> logger, IHubContext<ProntoEventHub> hub, INodesCache cache)
    {
        this.logger = logger;
        this.hub = hub;
        this.cache = cache;
        // The async lambda makes this a fire-and-forget handler: the cache event does not wait for
        // the send, which is why SendNodesToClient catches and logs its own exceptions.
        this.onCacheUpdate = async (sender, e) => await SendNodesToClient();
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        if (!cancellationToken.IsCancellationRequested)
        {
            logger.LogDebug("Starting nodes dispatcher");
            cache.CollectionChanged += onCacheUpdate;
        }
        return Task.CompletedTask;
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        if (!cancellationToken.IsCancellationRequested)
        {
            logger.LogDebug("Stopping nodes dispatcher");
            cache.CollectionChanged -= onCacheUpdate;
        }
        return Task.CompletedTask;
    }

    private async Task SendNodesToClient()
    {
        try
        {
            IEnumerable<Node> nodesData = cache.GetAll();
            // An empty cache sends nothing, so clients receive no update in that case.
            if (nodesData.Any())
            {
                await hub.Clients.All.SendAsync("nodes", nodesData);
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error sending nodes to client.");
        }
    }
}
