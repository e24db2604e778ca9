using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ClockWorksClientPortal.Client.Blazor.Components;
using Blazored.Modal;
using MitaLix.Common.Client.Blazor.Components.Messages;
