// Start of the telephony dashboard: hosts its API controllers, the SignalR hub, the dispatchers and
// the Command Center synchronizer, with the services they ask for.
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.SignalR;
using Torrira.ProntoEventClient;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;
using Torrira.Telephony.Dashboard.Hubs;
using Torrira.Telephony.Dashboard.Services;
using Torrira.Telephony.Dashboard.Services.Caches;
using Torrira.Telephony.Dashboard.Services.CommandCenter;
using Torrira.Telephony.Dashboard.Services.Mappers;

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;
// The Dashboard section binds to DashboardOptions for any service that asks for its options.
services.Configure<DashboardOptions>(builder.Configuration.GetSection("Dashboard"));

// Every service below is a singleton, shared by the controllers, the hub and the hosted services
// for the life of the process.
services.AddSingleton<IEventsCache, EventsCache>();
services.AddSingleton<INodesCache, NodesCache>();
services.AddSingleton<ICache<NotificationData>, NotificationsCache>();
services.AddSingleton<IElementsValidator, ElementsValidator>();
services.AddSingleton<IElementsAggregator, ElementsAggregator>();
services.AddSingleton<IEventDataHelper, EventDataHelper>();
services.AddSingleton<IItemsAggregator, ItemsAggregator>();
services.AddSingleton<IMapper<EventData, Item>, EventDataItemMapper>();
services.AddSingleton<IMapper<EventData, ModuleItem>, EventDataModuleItemMapper>();
services.AddSingleton<IMapper<EventData, LineItem>, EventDataLineItemMapper>();
services.AddSingleton<IMapper<EventData, AcdItem>, EventDataAcdItemMapper>();
services.AddSingleton<IMapper<EventData, AgentItem>, EventDataAgentItemMapper>();
services.AddSingleton<IMapper<EventData, Lines>, EventDataLinesMapper>();
services.AddSingleton<IMapper<EventData, Agents>, EventDataAgentsMapper>();
services.AddSingleton<IMapper<EventData, AgentsTimes>, EventDataAgentsTimesMapper>();
services.AddSingleton<IMapper<EventData, CallResultsDetails>, EventDataCallResultsDetailsMapper>();
services.AddSingleton<IMapper<EventData, CallResultsAnswered>, EventDataCallResultsAnsweredMapper>();
services.AddSingleton<IRefreshTokenService, RefreshTokenService>();
// TokenManager is registered once by its class and ITokenManager resolves to that same instance,
// so the JWT setup, which asks for the class, and services asking for the interface share one
// object.
services.AddSingleton<TokenManager>();
services.AddSingleton<ITokenManager>(sp => sp.GetRequiredService<TokenManager>());
services.AddSingleton<IAuthenticationHelper, AuthenticationHelper>();
services.AddSingleton<IClientsRepository<ProntoEventClient>, ClientsRepository<ProntoEventClient>>();
services.AddSingleton<IProntoEventEventDataMapper<ProntoEventClient.Event, EventData>, ProntoEventDataMapper>();
// One client for the whole process, so the working context set at start goes with every call.
services.AddSingleton<ICommandCenterService>(sp => ActivatorUtilities.CreateInstance<CommandCenterService>(sp, new HttpClient()));

// JwtBearer is the default scheme, so authorization without a named scheme authenticates with it.
services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer();
// The validation parameters come from the TokenManager singleton, resolved when the JwtBearer
// options are first built.
services.AddOptions<JwtBearerOptions>(JwtBearerDefaults.AuthenticationScheme).Configure<TokenManager>((options, tokens) =>
{
    options.TokenValidationParameters = tokens.GetValidationParameters(TokenManager.Issuer);
    // Browsers open the hub's WebSocket with the token in the query string.
    options.Events = new JwtBearerEvents
    {
        OnMessageReceived = context =>
        {
            // Only requests under /hubs take the token from the query string; other paths keep
            // JwtBearer's default reading of the Authorization header.
            if (context.Request.Path.StartsWithSegments("/hubs"))
            {
                context.Token = context.Request.Query["access_token"];
            }
            return Task.CompletedTask;
        }
    };
});
// Newtonsoft writes each item by its own type, so module, line, ACD and agent items keep their fields.
services.AddControllers().AddNewtonsoftJson();
// Hub messages use the same Newtonsoft serialization as the controllers.
services.AddSignalR().AddNewtonsoftJsonProtocol();
// UserIdProvider sets the user id SignalR uses to address a user's connections.
services.AddSingleton<IUserIdProvider, UserIdProvider>();
// Hosted services start in the order they are registered here when the app runs.
services.AddHostedService<CommandCenterSynchronizer>();
services.AddHostedService<ProntoEventsSynchronizer>();
services.AddHostedService<EventsDispatcher>();
services.AddHostedService<NodesDispatcher>();
services.AddHostedService<NotificationsDispatcher>();

var app = builder.Build();
// Authentication comes before authorization, so the user is set when authorization checks it.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
// The hub path starts with /hubs, the segment the token handler above looks for.
app.MapHub<ProntoEventHub>("/hubs/prontoEvents");
app.Run();

public partial class Program
{
}
