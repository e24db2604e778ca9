/*
 * Builds and runs the example web host. It registers interactive server Razor components, the
 * modal service and the AccountServer implementations of the two portal service interfaces, then
 * maps static assets and the App component tree.
 */
using AccountServer;
using Blazored.Modal;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using ClockWorksClientPortal.Example.Components;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.User;

var builder = WebApplication.CreateBuilder(args);

// Serves _framework and _content files in every environment, not only in Development.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddBlazoredModal();
// Scoped, so each server circuit gets its own instance and its own issued codes.
builder.Services.AddScoped<IUserAccountService, UserAccountService>();
builder.Services.AddScoped<IMfaAuthenticationService, MfaAuthenticationService>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
