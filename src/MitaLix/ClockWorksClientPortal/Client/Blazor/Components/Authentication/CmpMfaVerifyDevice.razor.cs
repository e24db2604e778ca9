/*
 * A Blazor component whose rendered output is one fixed markup heading. It accepts a URL parameter
 * from its parent and receives JavaScript interop, navigation, modal and MFA authentication
 * services through injection.
 */
using Blazored.Modal.Services;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace MitaLix.ClockWorksClientPortal.Client.Blazor.Components.Authentication
{
    public class CmpMfaVerifyDevice : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Blazor diffs render trees by sequence number, so this literal 0 must stay fixed for
            // this frame.
            builder.AddMarkupContent(0, "<h1>TODO: Mfa verify device</h1>");
        }

        /// <summary>
        /// Supplied by the parent as a component attribute.
        /// </summary>
        [Parameter]
        public string SuccessfulMfaUrl { get; set; }

        /// <summary>
        /// The framework's container assigns injected properties before parameters are set.
        /// </summary>
        [Inject]
        private IJSRuntime jsInterop { get; set; }

        [Inject]
        private NavigationManager navManager { get; set; }

        [Inject]
        private IModalService modalService { get; set; }

        [Inject]
        private IMfaAuthenticationService authService { get; set; }
    }
}
