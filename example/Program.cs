/*
 * Starts the example app with interactive server-rendered Razor components and registers
 * ModalService as the scoped IModalService.
 */
using com.evrivo.lib.modals;
using example;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddScoped<IModalService, ModalService>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
