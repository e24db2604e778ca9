/*
 * Runs a two-step forgot-password flow: the user submits an email so the account service sends a
 * one-time password, then submits that OTP with a new password. The reset step sends the email
 * captured when step one succeeded. OnInitializedAsync builds one EditContext per step. Each
 * context's field-changed handler revalidates its whole form and stores an invalid flag. Both
 * submit handlers share the _isWorking guard and clear the messages. Each also wraps its service
 * call in a JavaScript loading overlay that is hidden in a finally block.
 */
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.User;
using MitaLix.ClockWorksClientPortal.Entity;
using MitaLix.ClockWorksClientPortal.Entity.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Common.Notifications;
using MitaLix.ClockWorksClientPortal.Entity.UserAccount;
using MitaLix.Common.Client.Blazor.Components.Helpers;
using MitaLix.Common.Client.Blazor.Entity.Common;

namespace MitaLix.ClockWorksClientPortal.Client.Blazor.Components.Authentication
{
    public partial class CmpForgotPassword : IDisposable
    {
        #region MODELS

        /// <summary>
        /// Both attributes use the same message, so a blank address and a malformed one show
        /// identical text.
        /// </summary>
        public class ForgotUserPasswordInitiateModel
        {
            [Required(ErrorMessage = "Please enter a valid email")]
            [EmailAddress(ErrorMessage = "Please enter a valid email")]
            [DataType(DataType.EmailAddress)]
            public string EmailAddress { get; set; }
        }

        public class ForgotUserPasswordResetModel : IPasswordPolicyHolderModel
        {
            public PasswordPolicyModel PasswordPolicy { get; set; }
            public string EmailAddress { get; set; }

            /// <summary>
            /// MinLength and MaxLength of 6 together require exactly six characters, so "12345" and
            /// "1234567" both fail.
            /// </summary>
            [Required(ErrorMessage = "Please enter the OTP that was sent to you by email")]
            [DataType(DataType.Text)]
            [MinLength(6, ErrorMessage = "The OTP must be exactly 6 characters.")]
            [MaxLength(6, ErrorMessage = "The OTP must be exactly 6 characters.")]
            public string Otp { get; set; }

            [Required(ErrorMessage = "Please enter a new password.")]
            [PasswordPolicyValidator]
            [DataType(DataType.Password)]
            public string NewPassword { get; set; }

            /// <summary>
            /// Compare checks this value against NewPassword on the same model instance.
            /// </summary>
            [Required(ErrorMessage = "Please enter the new password again to confirm it")]
            [DataType(DataType.Password)]
            [Compare(nameof(NewPassword), ErrorMessage = "The password and confirmation password do not match.")]
            public string NewPassword2 { get; set; }
        }

        #endregion MODELS

        #region INJECTION

        [Inject] private IModalService modal { get; set; }
        [Inject] private IJSRuntime jsInterop { get; set; }
        [Inject] private NavigationManager navManager { get; set; }
        [Inject] private IUserAccountService userAccountService { get; set; }

        #endregion INJECTION

        #region PARAMETERS

        /// <summary>
        /// Base URLs only; the navigation methods append a redirectUri query parameter to them.
        /// </summary>
        [Parameter] public string SuccessfulResetPasswordUrl { get; set; }
        [Parameter] public string CancelResetPasswordUrl { get; set; }

        #endregion PARAMETERS

        #region PROPERTIES

        /// <summary>
        /// The HTML value "new-password" asks browsers not to fill in saved credentials.
        /// </summary>
        private IReadOnlyDictionary<string, object> editFormAttributes =
            new Dictionary<string, object>
            {
                {"autocomplete", "new-password" }
            };

        private ForgotUserPasswordInitiateModel _forgotUserPasswordInitiateModel = new ForgotUserPasswordInitiateModel();
        /// <summary>
        /// Starts true, so each form counts as invalid until a field change passes validation.
        /// </summary>
        private bool _formInitiateInvalid = true;

        private ForgotUserPasswordResetModel _forgotUserPasswordResetModel = new ForgotUserPasswordResetModel();
        private bool _formResetInvalid = true;

        private bool _isSubmitting = false;
        private bool _isDone = false;
        /// <summary>
        /// Guards both submit handlers against a second click while a service call is in flight.
        /// </summary>
        private bool _isWorking = false;

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Both overlay methods call the same page-level JavaScript function, showLoading, which
        /// must exist at runtime.
        /// </summary>
        private async Task ShowLoadingAsync()
        {
            await jsInterop.InvokeVoidAsync("showLoading", true);
        }
        private async Task HideLoadingAsync()
        {
            await jsInterop.InvokeVoidAsync("showLoading", false);
        }

        /// <summary>
        /// Forwards the current redirectUri query value, URL-encoded, so "/a?b=1" is sent as
        /// "%2Fa%3Fb%3D1" and stays one parameter.
        /// </summary>
        private void ButtonDoneClick()
        {
            navManager.NavigateTo(
                $"{SuccessfulResetPasswordUrl}?redirectUri=" + WebUtility.UrlEncode($"{WebExtension.GetQueryStringParameter(navManager, "redirectUri")}")
            , false);
        }

        private void Cancel()
        {
            navManager.NavigateTo(
                $"{CancelResetPasswordUrl}?redirectUri=" + WebUtility.UrlEncode($"{WebExtension.GetQueryStringParameter(navManager, "redirectUri")}")
            , false);
        }

        #region BASECOMPONENT METHODS

        protected override async Task OnInitializedAsync()
        {
            _editContextInitiate = new EditContext(_forgotUserPasswordInitiateModel);
            _editContextInitiate.OnFieldChanged += HandleFieldInitiateChanged;

            _editContextReset = new EditContext(_forgotUserPasswordResetModel);
            _editContextReset.OnFieldChanged += HandleFieldResetChanged;

            // Hard-coded policy: at least six characters with one lowercase letter, one uppercase
            // letter and one digit, and no special character required; "Abcde1" meets every count.
            var passwordPolicy = new PasswordPolicyModel
            {
                EnforcePasswordPolicy = true,
                MinimumLengthLowercase = 1,
                MinimumLengthNumeric = 1,
                MinimumLengthSpecialCharacter = 0,
                MinimumLengthTotal = 6,
                MinimumLengthUppercase = 1,
            };

            _forgotUserPasswordResetModel.PasswordPolicy = passwordPolicy;

            await base.OnInitializedAsync();
        }

        private void HandleFieldResetChanged(object sender, FieldChangedEventArgs e)
        {
            // Validate checks every field, not just the changed one, so the flag always reflects
            // the whole form.
            _formResetInvalid = !_editContextReset.Validate();
            StateHasChanged();
        }

        private void HandleFieldInitiateChanged(object sender, FieldChangedEventArgs e)
        {
            _formInitiateInvalid = !_editContextInitiate.Validate();
            StateHasChanged();
        }

        #endregion BASECOMPONENT METHODS

        #region IDISPOSABLE

        /// <summary>
        /// Assumes OnInitializedAsync has already created both contexts; otherwise these lines
        /// would dereference null.
        /// </summary>
        public void Dispose()
        {
            _editContextInitiate.OnFieldChanged -= HandleFieldInitiateChanged;
            _editContextReset.OnFieldChanged -= HandleFieldResetChanged;
        }

        #endregion IDISPOSABLE

        #region BUTTON CLICK EVENTS

        private EditContext _editContextInitiate;
        private EditContext _editContextReset;

        private string _emailAddress;
        private string _errorMessage;
        private string _infoMessage;

        /// <summary>
        /// As an async void method this is not awaited by its caller, so the handler calls
        /// StateHasChanged itself once the work is done.
        /// </summary>
        private async void btnSubmitInitiateClick()
        {
            if (_isWorking)
                return;

            _isWorking = true;

            _errorMessage = null;
            _infoMessage = null;

            await ShowLoadingAsync();

            try
            {
                ForgotUserPasswordInitiateResultModel initiateResp = await userAccountService.ForgotUserPasswordInitiateAsync(_forgotUserPasswordInitiateModel.EmailAddress, eNotificationTypeModel.Email);

                // A null response counts as failure, the same as IsSuccessful being false.
                if (initiateResp?.IsSuccessful ?? false)
                {
                    _infoMessage = "An email has been sent to you containing a one-time password (OTP).  Please check your email and enter the OTP below.";
                    // The email is copied only on success, and the reset step uses this copy, so
                    // editing the input afterwards does not change where the reset goes.
                    _emailAddress = _forgotUserPasswordInitiateModel.EmailAddress;
                }
                else
                {
                    _errorMessage = "Unable to send email.  Please try again or contact us for assistance.";
                }
            }
            finally
            {
                // The finally block clears the guard and hides the overlay even when the service
                // call throws.
                _isWorking = false;

                await HideLoadingAsync();
            }

            StateHasChanged();
        }

        private async void btnSubmitResetClick()
        {
            if (_isWorking)
                return;

            _isWorking = true;

            _errorMessage = null;
            _infoMessage = null;

            await ShowLoadingAsync();

            try
            {
                // The email comes from _emailAddress, set by a successful initiate, and not from
                // the reset model.
                ForgotUserPasswordResetResultModel resetResp = await userAccountService.ForgotUserPasswordResetAsync(_emailAddress, _forgotUserPasswordResetModel.Otp, _forgotUserPasswordResetModel.NewPassword);

                if (resetResp?.IsSuccessful ?? false)
                {
                    _isDone = true;
                }
                else
                {
                    // A null response yields the enum's default value. The shown message is the
                    // MessageToUser of the reason's attribute, or "Failed." when the attribute or
                    // its message is absent.
                    var reason = resetResp?.ForgotPasswordFailedReason ?? default;
                    _errorMessage = reason.GetAttribute<ForgotPasswordFailedReasonModelAttribute>()?.MessageToUser ?? "Failed.";
                }
            }
            finally
            {
                _isWorking = false;

                await HideLoadingAsync();
            }

            StateHasChanged();
        }

        /// <summary>
        /// Both cancel buttons share Cancel, so each step leaves through the same URL with the same
        /// redirectUri.
        /// </summary>
        private void btnCancelInitiateClick()
        {
            Cancel();
        }

        private void btnCancelResetClick()
        {
            Cancel();
        }

        #endregion BUTTON CLICK EVENTS

        #endregion METHODS
    }
}
