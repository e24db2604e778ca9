/*
 * Handles a multi-factor sign-in step. On start it reads email and phone from the query string.
 * The user picks SMS or email, TryToSubmit asks the auth service to send a code, and btnLoginClick
 * then checks the entered code. Depending on the result, the page navigates to one of two
 * parameter URLs or shows an error. Both request paths share the _isSubmitting flag, so only one
 * request runs at a time. Each request shows the browser's showLoading overlay and hides it again
 * in a finally block.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MitaLix.Common.Client.Blazor.Components.Helpers;
using MitaLix.Common.Client.Blazor.Entity.Common;
using MitaLix.ClockWorksClientPortal.Entity.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication.Mfa;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication;

namespace MitaLix.ClockWorksClientPortal.Client.Blazor.Components.Authentication
{
    public partial class CmpMfaVerifyUser
    {
        #region Injected Services

        [Inject] private IJSRuntime jsInterop { get; set; }
        [Inject] private NavigationManager navManager { get; set; }
        [Inject] private IModalService modalService { get; set; }
        [Inject] private IMfaAuthenticationService authService { get; set; }

        #endregion

        #region Parameters

        /// <summary>
        /// Target after a Success result; ForceChangePasswordUrl is the target after
        /// SuccessButNeedToChangePassword.
        /// </summary>
        [Parameter] public string SuccessfulMfaUrl { get; set; }
        [Parameter] public string ForceChangePasswordUrl { get; set; }

        #endregion

        #region Variables

        private string _errorMessage;
        private string _infoMessage;
        /// <summary>
        /// Sent as-is in VerifyMfaCodeReqModel, so an untouched field sends an empty code.
        /// </summary>
        private string _verificationCode = "";
        /// <summary>
        /// Set before each request and cleared in its finally block, so clicks on any button during
        /// a request are ignored.
        /// </summary>
        private bool _isSubmitting = false;
        /// <summary>
        /// Set true only after a code is sent successfully; nothing here sets it back to false.
        /// </summary>
        private bool _isEnteringCode = false;

        #endregion

        #region Properties

        private string _mobilePhone;
        private string _email;
        private eMfaNotificationMethodModel _notificationMethod;

        /// <summary>
        /// A phone value that is only whitespace counts as not available.
        /// </summary>
        private bool IsMobilePhoneAvailable => !string.IsNullOrWhiteSpace(_mobilePhone);

        /// <summary>
        /// Returns the stored value unchanged, or an empty string when it is null.
        /// </summary>
        private string phoneObscured => _mobilePhone ?? "";
        private string emailObscured => _email ?? "";

        #endregion

        protected override async Task OnInitializedAsync()
        {
            // Names match case-insensitively, so "?Email=x" still fills _email; a missing
            // parameter becomes "" rather than null.
            IList<QueryStringParameter> queryStringParams = navManager.GetQueryStringParameters("email", "phone");
            _email = queryStringParams.FirstOrDefault(g => g.Name.Equals("email", StringComparison.OrdinalIgnoreCase))?.Value ?? "";
            _mobilePhone = queryStringParams.FirstOrDefault(g => g.Name.Equals("phone", StringComparison.OrdinalIgnoreCase))?.Value ?? "";

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Records the chosen method in _notificationMethod, then hands off to TryToSubmit.
        /// </summary>
        private async void btnSendSmsClick()
        {
            _notificationMethod = eMfaNotificationMethodModel.Phone;
            await TryToSubmit(_notificationMethod);
        }
        private async void btnSendEmailClick()
        {
            _notificationMethod = eMfaNotificationMethodModel.Email;
            await TryToSubmit(_notificationMethod);
        }

        private async void btnLoginClick()
        {
            // Messages are cleared before the busy check, so a click during a request still clears
            // them.
            _errorMessage = null;
            _infoMessage = null;

            if (_isSubmitting)
                return;

            _isSubmitting = true;
            await jsInterop.InvokeVoidAsync("showLoading", true);

            try
            {
                var verifyResp = await authService.VerifyMfaCodeAsync(new VerifyMfaCodeReqModel()
                {
                    VerificationCode = _verificationCode,
                });
                // A null response gets a generic failure message instead of a result-specific one.
                if(verifyResp != null)
                {
                    if (verifyResp.Result == eUserAuthenticationResultTypeModel.Success)
                    {

                        navManager.NavigateTo(SuccessfulMfaUrl);
                    }
                    else if (verifyResp.Result == eUserAuthenticationResultTypeModel.SuccessButNeedToChangePassword)
                    {

                        navManager.NavigateTo(ForceChangePasswordUrl);
                    }
                    else
                    {
                        // Takes the user text from the attribute on the result value; if
                        // MessageToUser is null, the error reads "Failed - ".
                        string messageToUser = verifyResp.Result.GetAttribute<UserAuthenticationResultTypeModelAttribute>().MessageToUser ?? "";
                        _errorMessage = $"Failed - {messageToUser}";
                        // Re-renders explicitly so the message appears after the awaited call
                        // completes.
                        StateHasChanged();
                    }
                }
                else
                {
                    _errorMessage = "Failed.  Please try again.";
                    StateHasChanged();
                }
            }
            finally
            {
                // Runs even if the request throws, so the buttons work again and the overlay is
                // hidden.
                _isSubmitting = false;
                await jsInterop.InvokeVoidAsync("showLoading", false);
            }
        }

        private async Task TryToSubmit(eMfaNotificationMethodModel notificationMethod)
        {
            // Unlike btnLoginClick, this checks the busy flag and shows the overlay before it
            // clears the old messages.
            if (_isSubmitting)
                return;

            _isSubmitting = true;
            await jsInterop.InvokeVoidAsync("showLoading", true);

            _errorMessage = null;
            _infoMessage = null;

            try 
            {
                // A true result switches to the code-entry state; false shows a retry message.
                var worked = await authService.TrySendMfaCodeAsync(notificationMethod);
                
                if (worked)
                    _isEnteringCode = true;
                else
                {
                    _errorMessage = "Submit failed.  Please try again, or contact us if you continue to have problems submitting.";
                }

                // A single re-render covers both the success and the failure branch.
                StateHasChanged();
            } 
            finally 
            {
                _isSubmitting = false;
                
                await jsInterop.InvokeVoidAsync("showLoading", false);
            }
        }
    }
}
