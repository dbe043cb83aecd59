/*
 * Runs the dashboard in process against the StandInHost Command Center and drives it over HTTP and
 * its SignalR hub. DashboardFixture starts that host, points the dashboard at its address, mints
 * portal tokens, and signs in to get dashboard tokens. Tests also take the dashboard's own
 * services to feed its events and nodes caches directly, then watch what comes out of the API or
 * the hub.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text;
using CommandCenter.StandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using Torrira.ProntoEventClient;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;
using Torrira.Telephony.Dashboard.Core.Model.Security;
using Xunit;

namespace Dashboard.Tests;

/// <summary>
/// The dashboard as its Program builds it, joined to the Command Center stand-in on 127.0.0.1.
/// </summary>
public class DashboardFixture : IAsyncLifetime
{
    /// <summary>
    /// This host must outlive Factory, which is why DisposeAsync stops it last.
    /// </summary>
    private WebApplication commandCenter;

    public WebApplicationFactory<Program> Factory { get; private set; }

    public IConfiguration Configuration => Factory.Services.GetRequiredService<IConfiguration>();

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS pick a free port. Urls.First() below then reads the address actually
        // bound, which is known only after StartAsync.
        commandCenter = StandInHost.Build(new[] { "--urls", "http://127.0.0.1:0" });
        await commandCenter.StartAsync();
        Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
            b.UseSetting("Dashboard:CommandCenterUrl", commandCenter.Urls.First()));
        // WebApplicationFactory builds its host lazily. Creating one client forces it up now, so
        // Services and Configuration are ready before any test.
        Factory.CreateClient().Dispose();
    }

    public async Task DisposeAsync()
    {
        await Factory.DisposeAsync();
        await commandCenter.DisposeAsync();
    }

    /// <summary>
    /// A token as the portal makes it: HMAC-signed with the Command Center key and vector.
    /// </summary>
    public string PortalToken(int userId, string key = null)
    {
        // Without an explicit key, the HMAC key is the configured key and vector joined. A
        // different key, as one test passes, gives a signature the dashboard rejects.
        key ??= Configuration["Dashboard:CommandCenterCryptoKey"] + Configuration["Dashboard:CommandCenterCryptoVector"];
        var descriptor = new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, userId.ToString()), new Claim(ClaimTypes.Name, "user" + userId) }),
            Issuer = "Torrira.Acuity",
            Audience = "Torrira.Telephony.Dashboard",
            Expires = DateTime.UtcNow.AddMinutes(3),
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.ASCII.GetBytes(key)), SecurityAlgorithms.HmacSha256)
        };
        var handler = new JwtSecurityTokenHandler();
        return handler.WriteToken(handler.CreateToken(descriptor));
    }

    public HttpClient Client(string bearer = null)
    {
        // Redirects are not followed, so tests can read the Location header of the auth route.
        var client = Factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        if (bearer != null)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", bearer);
        }
        return client;
    }

    /// <summary>
    /// Signs in through the auth route and returns the dashboard's own tokens.
    /// </summary>
    public async Task<TokenInfo> SignIn(int userId = 1)
    {
        // The auth route answers with a redirect whose query string carries the dashboard tokens.
        // Split('?', 2)[1] takes everything after the first '?' and fails if there is none.
        var response = await Client().GetAsync($"/api/auth?lang=en&token={WebUtility.UrlEncode(PortalToken(userId))}");
        var query = System.Web.HttpUtility.ParseQueryString(response.Headers.Location.OriginalString.Split('?', 2)[1]);
        return new TokenInfo { Token = query["token"], RefreshToken = query["refreshToken"] };
    }

    /// <summary>
    /// Resolves from the dashboard's root container. Tests fill the caches through it and expect
    /// the running app to see the same data.
    /// </summary>
    public T Get<T>() => Factory.Services.GetRequiredService<T>();
}

public class DashboardTests : IClassFixture<DashboardFixture>
{
    private readonly DashboardFixture fixture;

    public DashboardTests(DashboardFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// Builds a Pronto event for server 1 with Updated five seconds ahead of now; a key given twice
    /// keeps its last value.
    /// </summary>
    internal static EventData Event(EventType type, int id, params (string Key, string Value)[] elements)
    {
        var data = new EventData { Source = EventSource.Pronto, Type = type, Id = id, ProntoServerId = 1, Updated = DateTime.UtcNow.AddSeconds(5) };
        foreach (var (key, value) in elements)
        {
            data.Elements[key] = value;
        }
        return data;
    }

    // Job 1: a portal token becomes dashboard tokens, which can be refreshed.
    [Fact]
    public async Task Portal_token_gives_dashboard_tokens_that_refresh()
    {
        var tokens = await fixture.SignIn();
        Assert.False(string.IsNullOrEmpty(tokens.Token));
        Assert.False(string.IsNullOrEmpty(tokens.RefreshToken));

        // Refresh posts both tokens as JSON and gets a new pair back.
        var response = await fixture.Client().PostAsJsonAsync("/api/auth", tokens);
        response.EnsureSuccessStatusCode();
        var renewed = await response.Content.ReadFromJsonAsync<TokenInfo>();
        Assert.Equal(HttpStatusCode.OK, (await fixture.Client(renewed.Token).GetAsync("/api/state")).StatusCode);
        // The refresh token is used up.
        Assert.Equal(HttpStatusCode.Unauthorized, (await fixture.Client().PostAsJsonAsync("/api/auth", tokens)).StatusCode);
    }

    // Job 2: the initial state and the node tree built from the Command Center.
    [Fact]
    public async Task State_and_nodes_are_served_to_a_signed_in_user()
    {
        // AGENT.STATE "2" is expected to come back as AgentState.Waiting.
        fixture.Get<IEventsCache>().Add(Event(EventType.Agent, 7, ("AGENT.NAME", "Ann"), ("AGENT.STATE", "2")));
        var client = fixture.Client((await fixture.SignIn()).Token);

        var state = JArray.Parse(await client.GetStringAsync("/api/state"));
        Assert.Contains(state, i => (int)i["id"] == 7 && (string)i["agentName"] == "Ann" && (int)i["state"] == (int)AgentState.Waiting);

        JArray nodes = null;
        // The node tree is built from the Command Center in the background. It is polled up to 50
        // times, 100 ms apart (about five seconds), until it is non-empty.
        for (var i = 0; i < 50 && (nodes == null || nodes.Count == 0); i++)
        {
            nodes = JArray.Parse(await client.GetStringAsync("/api/nodes"));
            await Task.Delay(100);
        }
        // The empty folder and the stopped module are left out of the tree.
        var folder = Assert.Single(nodes);
        Assert.Equal("Telephony", (string)folder["name"]);
        var project = Assert.Single(folder["children"]);
        var module = Assert.Single(project["children"]);
        Assert.Equal(300, (int)module["id"]);
    }

    [Fact]
    public async Task Sign_in_is_refused_without_rights_or_a_valid_signature()
    {
        var client = fixture.Client();
        // User 2 has no telephony dashboard permission.
        var noRights = await client.GetAsync($"/api/auth?lang=en&token={WebUtility.UrlEncode(fixture.PortalToken(2))}");
        Assert.Equal("/unauthorized", noRights.Headers.Location.OriginalString);
        // Forty-four 'x' characters sign the token with a key the dashboard does not hold, so
        // sign-in redirects to /unauthorized.
        var badKey = await client.GetAsync($"/api/auth?lang=en&token={WebUtility.UrlEncode(fixture.PortalToken(1, new string('x', 44)))}");
        Assert.Equal("/unauthorized", badKey.Headers.Location.OriginalString);
        // Without a bearer token the API answers 401 rather than redirecting.
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/state")).StatusCode);
    }

    [Fact]
    public async Task Refresh_needs_both_tokens_and_a_refresh_token_it_gave()
    {
        var tokens = await fixture.SignIn();
        var client = fixture.Client();
        // A body missing the refresh token gets 400, and a refresh token the dashboard never
        // issued gets 401.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/api/auth", new TokenInfo { Token = tokens.Token })).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.PostAsJsonAsync("/api/auth", new TokenInfo { Token = tokens.Token, RefreshToken = "forged" })).StatusCode);
    }

    [Fact]
    public void Line_takes_allowed_elements_of_its_module_and_module_statistics_are_computed()
    {
        var cache = fixture.Get<IEventsCache>();
        var mapper = fixture.Get<IMapper<EventData, Item>>();
        // These are 64 call-result counters, with 3 at indices 7, 10 and 20 and 0 elsewhere. From
        // them the test expects 6 answered, 3 busy and 9 in total.
        var nbCallResult = Enumerable.Range(0, 64).Select(i => ($"MODULE.NBCALLRESULT[{i}]", i == 10 || i == 20 || i == 7 ? "3" : "0"));
        cache.Add(Event(EventType.Module, 500, new[]
        {
            ("MODULE.DIRSRVITEM.NAME", "Wave 2"), ("MODULE.TOTALCALL", "40"), ("MODULE.TIMEELAPSED", "5400"),
            ("MODULE.TOTALDROP", "6"), ("MODULE.TOTALCONNAGENT", "30"),
            ("MODULE.AGENTS.NBWAITING", "2"), ("MODULE.AGENTS.NBTERMINATECALL", "1")
        }.Concat(nbCallResult).ToArray()));
        // The module is added first, so the line can find it through LINE.PROJECTID 500 and take
        // its name.
        var line = Event(EventType.Line, 501, ("LINE.PROJECTID", "500"));
        cache.Add(line);

        var lineItem = Assert.IsType<LineItem>(mapper.Map(line));
        Assert.Equal("Wave 2", lineItem.ModuleName);
        // MODULE.TOTALCALL is not in the allowed module elements, so it stays with the module.
        Assert.False(line.Elements.ContainsKey("MODULE.TOTALCALL"));

        var module = Assert.IsType<ModuleItem>(mapper.Map(cache.GetAll().Single(e => e.Id == 500 && e.Type == EventType.Module)));
        Assert.Equal(6, module.CallResults.Details.Answered);
        Assert.Equal(3, module.CallResults.Details.Busy);
        Assert.Equal(9, module.CallResults.Details.Total);
        // 5400 seconds is 1.5 hours: 30 connected agents / 1.5 = 20 per hour, and 6 drops / 1.5 =
        // 4 per hour.
        Assert.Equal(20, module.CallResults.Answered.ConnectedAgentsPerHour);
        Assert.Equal(4, module.CallResults.Answered.DroppedPerHour);
        // Waiting is expected as 3, with NBWAITING 2 and NBTERMINATECALL 1 in the event. DropRate
        // is 6 drops of 40 calls, 0.15.
        Assert.Equal(3, module.Agents.Waiting);
        Assert.Equal(0.15m, module.DropRate);
    }
}

/// <summary>
/// Hub tests run on their own host, so what they push does not reach the other tests.
/// </summary>
public class HubTests : IClassFixture<DashboardFixture>
{
    private readonly DashboardFixture fixture;

    public HubTests(DashboardFixture fixture)
    {
        this.fixture = fixture;
    }

    private async Task<HubConnection> Connect(string token)
    {
        // The test server has no real network port. The hub client therefore uses long polling
        // over the server's in-memory handler and sends the dashboard token through
        // AccessTokenProvider.
        var server = fixture.Factory.Server;
        var connection = new HubConnectionBuilder()
            .WithUrl(new Uri(server.BaseAddress, "/hubs/prontoEvents"), o =>
            {
                o.Transports = HttpTransportType.LongPolling;
                o.HttpMessageHandlerFactory = _ => server.CreateHandler();
                o.AccessTokenProvider = () => Task.FromResult(token);
            })
            .Build();
        await connection.StartAsync();
        return connection;
    }

    private static async Task<T> Within<T>(TaskCompletionSource<T> source)
    {
        // Waits at most 20 seconds. Task.WhenAny returns whichever task finished first, so
        // anything other than source.Task means nothing arrived.
        var done = await Task.WhenAny(source.Task, Task.Delay(TimeSpan.FromSeconds(20)));
        Assert.True(done == source.Task, "nothing arrived on the hub");
        return await source.Task;
    }

    // Job 3: events, nodes and notifications are pushed to connected browsers.
    [Fact]
    public async Task Live_events_and_nodes_are_pushed_over_the_hub()
    {
        await using var connection = await Connect((await fixture.SignIn()).Token);
        var events = new TaskCompletionSource<JArray>();
        var nodes = new TaskCompletionSource<JArray>();
        // Handlers are attached before anything is pushed. TrySetResult keeps only the first
        // message of each kind and ignores later ones.
        connection.On<System.Text.Json.JsonElement>("eventsArrived", e => events.TrySetResult(JArray.Parse(e.GetRawText())));
        connection.On<System.Text.Json.JsonElement>("nodes", e => nodes.TrySetResult(JArray.Parse(e.GetRawText())));

        // An ACD event as the Pronto event client hands it on, through the program's mapper and cache.
        var prontoEvent = new ProntoEventClient.Event { StructType = ProntoEventClient.PSE_STRUCT_ACD, Index = 9, ProntoId = 1 };
        prontoEvent.ElementList.AddRange(new[] { ("ACD.DIRSRVITEM.NAME", "Inbound"), ("ACD.TOTALCALL", "20"), ("ACD.TOTALDROP", "5") }
            .Select(e => new ProntoEventClient.EventElement(new ProntoEventCDLL.PSE_NAME_VALUE_STRUCT { Name = e.Item1, Value = e.Item2 })));
        var mapper = fixture.Get<IProntoEventEventDataMapper<ProntoEventClient.Event, EventData>>();
        // The Pronto event goes through the program's own mapper before reaching the cache. Adding
        // it is what should push eventsArrived, with dropRate 5 / 20 = 0.25.
        fixture.Get<IEventsCache>().Add(mapper.Map(prontoEvent, ProntoEventClient.PRONTO_SERVER));
        Assert.Contains(await Within(events), i => (int)i["id"] == 9 && (decimal)i["dropRate"] == 0.25m);

        // Updating the nodes cache is expected to push the new tree on the nodes message.
        fixture.Get<INodesCache>().Update(new[] { new Torrira.Telephony.Dashboard.Core.Model.API.Node { Id = 1, Name = "Pushed" } });
        Assert.Equal("Pushed", (string)(await Within(nodes))[0]["name"]);
    }

    // Job 4: a posted notification goes into the cache and out to the browsers.
    [Fact]
    public async Task Posted_notification_reaches_the_browsers()
    {
        var tokens = await fixture.SignIn();
        await using var connection = await Connect(tokens.Token);
        var notifications = new TaskCompletionSource<JArray>();
        connection.On<System.Text.Json.JsonElement>("notifications", e => notifications.TrySetResult(JArray.Parse(e.GetRawText())));

        // The message is posted as a bare JSON string and comes back as the message field of the
        // first pushed notification.
        var response = await fixture.Client(tokens.Token).PostAsJsonAsync("/api/notifications", "Line 4 is down");
        response.EnsureSuccessStatusCode();
        Assert.Equal("Line 4 is down", (string)(await Within(notifications))[0]["message"]);
    }
}
