/*
 * Builds the example host: interactive server Razor components, a scoped ExampleJsInterop per
 * circuit, antiforgery, static assets, App as root.
 */
using com.evrivo.lib.BlazorComponents;
using Example;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddScoped<ExampleJsInterop>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
