/*
 * Keeps one Pronto event client open per Command Center server. Each pass of the loop reads the
 * system settings. When Pronto is enabled, it walks the Pronto servers and then the number
 * servers, and connects any server not yet in the clients repository. Each client pushes the
 * events it receives through the mapper into the events cache. The repository is the state shared
 * by ExecuteAsync, which only adds clients, and StopAsync, which unregisters and clears them.
 */
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Services;

using ProntoEventClient = Torrira.ProntoEventClient.ProntoEventClient;

/// <summary>
/// Background service that, on every servers interval, asks the Command Center for its Pronto and
/// number servers and opens one event client per server not yet connected, through the naming
/// service the system settings give. Each event received goes into the events cache.
/// </summary>
public class ProntoEventsSynchronizer : BackgroundService
{
    private const string ApplicationName = "Torrira.Telephony.Dashboard";

    private readonly ILogger logger;
    private readonly DashboardOptions options;
    private readonly ICommandCenterService service;
    private readonly IClientsRepository<ProntoEventClient> clients;
    private readonly IProntoEventEventDataMapper<ProntoEventClient.Event, EventData> mapper;
    private readonly IEventsCache cache;

    public ProntoEventsSynchronizer(ILogger<ProntoEventsSynchronizer> logger, IOptions<DashboardOptions> options,
        ICommandCenterService service, IClientsRepository<ProntoEventClient> clients,
        IProntoEventEventDataMapper<ProntoEventClient.Event, EventData> mapper, IEventsCache cache)
    {
        this.logger = logger;
        this.options = options.Value;
        this.service = service;
        this.clients = clients;
        this.mapper = mapper;
        this.cache = cache;
    }

    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            // A failure in any call of a pass is logged, and the pass runs again after the delay.
            // Clients connected before the failure stay open.
            try
            {
                var settings = await service.GetSystemSettings();
                // With Pronto disabled, no new client connects, but clients already open are left
                // running.
                if (settings.ProntoEnabled)
                {
                    foreach (var server in await service.GetProntoServers())
                    {
                        Connect(settings.NamingServiceAddress, ProntoEventClient.PRONTO_SERVER, server);
                    }

                    foreach (var server in await service.GetNumberServers())
                    {
                        Connect(settings.NamingServiceAddress, ProntoEventClient.NUMBER_SERVER, server);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error connecting to the Pronto event servers");
            }
            // The delay observes the token, so cancellation during the wait ends the loop by
            // throwing rather than starting another pass.
            await Task.Delay(TimeSpan.FromSeconds(options.ServersRefreshRateSeconds), cancellationToken);
        }
    }

    public override async Task StopAsync(CancellationToken cancellationToken)
    {
        // The base stop runs first and cancels the loop, so that normally no pass is still adding
        // clients while they are unregistered and cleared.
        await base.StopAsync(cancellationToken);
        foreach (var client in clients.GetAll())
        {
            client.Unregister();
        }
        clients.Clear();
    }

    private void Connect(string namingServiceAddress, string serverName, Server server)
    {
        // The key joins the server kind and number. A number server with SrvNo "3" is keyed
        // NUMBER_SERVER + ".3", so a Pronto server and a number server with the same number get
        // separate clients.
        var name = serverName + "." + server.SrvNo;
        if (!clients.Contains(name))
        {
            // byte.Parse throws for a SrvNo that is not a number from 0 to 255, which ends the
            // pass in the catch above. The callback maps with the sender's ServerName, so each
            // event's source follows the client that received it.
            var client = new ProntoEventClient(namingServiceAddress, serverName, byte.Parse(server.SrvNo),
                (sender, prontoEvent) => cache.Add(mapper.Map(prontoEvent, sender.ServerName)), null, ApplicationName);
            clients.Add(name, client);
            logger.LogInformation("Receiving events of {server} {number}", serverName, server.SrvNo);
        }
    }
}
