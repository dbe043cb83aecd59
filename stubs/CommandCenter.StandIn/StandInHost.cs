// Stand-in for the Command Center Web API (a host, not rebuilt here): every GET path is looked up
// as a key of data.json and its value is returned as JSON; unknown paths answer 404.
using System.Text.Json.Nodes;

namespace CommandCenter.StandIn;

public static class StandInHost
{
    public static WebApplication Build(string[] args, string dataFile = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        var app = builder.Build();
        var data = JsonNode.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
        app.MapGet("/{**path}", (string path) =>
        {
            var value = data[path ?? string.Empty];
            return value == null ? Results.NotFound() : Results.Content(value.ToJsonString(), "application/json");
        });
        return app;
    }

    public static void Main(string[] args)
    {
        Build(args).Run();
    }
}
