using Blazored.Modal;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.User;

namespace ClockWorksClientPortal.Client.Blazor.Components.Tests
{
    /// <summary>
    /// Registers what a host hands the components: the modal service and the two account services.
    /// The page's showLoading calls are answered loosely.
    /// </summary>
    public abstract class PortalTestContext : BunitContext
    {
        protected FakeUserAccountService UserAccountService { get; } = new FakeUserAccountService();
        protected FakeMfaAuthenticationService MfaService { get; } = new FakeMfaAuthenticationService();
        protected NavigationManager NavManager => Services.GetRequiredService<NavigationManager>();

        protected PortalTestContext()
        {
            Services.AddBlazoredModal();
            Services.AddSingleton<IUserAccountService>(UserAccountService);
            Services.AddSingleton<IMfaAuthenticationService>(MfaService);
            JSInterop.Mode = JSRuntimeMode.Loose;
        }
    }
}
