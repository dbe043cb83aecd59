// Start of the Word import site: hosts the upload page (Blazor, interactive on the server) with the
// data context and Word service it injects.
using Microsoft.AspNetCore.Authentication.Cookies;
using Torrira.WordImport;
using Torrira.WordImport.Data;
using Torrira.WordImport.DataExtraction;

var builder = WebApplication.CreateBuilder(args);
// Serves the framework script (_framework/blazor.web.js) from the build output too, not only in Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();
builder.Services.AddAuthorization();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddScoped(sp => new DataContext(builder.Configuration.GetConnectionString("Central")));
builder.Services.AddSingleton<IWordExtractionProvider, SyncfusionExtractionProvider>();
builder.Services.AddSingleton<IWordDocumentService, WordService>();

var app = builder.Build();
app.MapStaticAssets();
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();

public partial class Program
{
}
