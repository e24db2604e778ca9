/*
 * Drives the two-step forgot-password page through bUnit. Entering an email asks the account
 * service for an OTP; then the OTP and the new password are submitted for the reset. The tests
 * assert the alerts shown, the fake service's recorded calls and where navigation lands. Each test
 * starts from a URI with an encoded redirectUri, which the page must carry onto both the login and
 * cancel URLs.
 */
using System;
using Bunit;
using MitaLix.ClockWorksClientPortal.Client.Blazor.Components.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.UserAccount;
using Xunit;

namespace ClockWorksClientPortal.Client.Blazor.Components.Tests
{
    public class CmpForgotPasswordTests : PortalTestContext
    {
        /// <summary>
        /// The query as expected on target URLs: "/app?a=1&amp;b=2" escaped once, so its ?, &amp;
        /// and = stay inside one value.
        /// </summary>
        private const string EncodedRedirectUri = "redirectUri=%2Fapp%3Fa%3D1%26b%3D2";

        private IRenderedComponent<CmpForgotPassword> RenderPage()
        {
            // Escaping keeps the inner query inside redirectUri instead of splitting it into
            // separate a and b parameters.
            NavManager.NavigateTo("/forgot-password?redirectUri=" + Uri.EscapeDataString("/app?a=1&b=2"));
            return Render<CmpForgotPassword>(ps => ps
                .Add(p => p.SuccessfulResetPasswordUrl, "/login")
                .Add(p => p.CancelResetPasswordUrl, "/cancel"));
        }

        /// <summary>
        /// Submits a valid email so the page moves to its OTP step; the fake answers success unless
        /// the test changed InitiateResult first.
        /// </summary>
        private IRenderedComponent<CmpForgotPassword> RenderOtpStep()
        {
            var cut = RenderPage();
            cut.Find("#txt_Email").Change("ann@example.com");
            cut.Find("form").Submit();
            return cut;
        }

        /// <summary>
        /// Fills both new-password fields with the same text, then submits.
        /// </summary>
        private static void SubmitReset(IRenderedComponent<CmpForgotPassword> cut, string otp, string password)
        {
            cut.Find("#txt_otp").Change(otp);
            cut.Find("#txt_newPassword").Change(password);
            cut.Find("#txt_newPassword2").Change(password);
            cut.Find("form").Submit();
        }

        [Fact]
        public void ResetsPasswordWithOtpThenLoginKeepsRedirectUri()
        {
            var cut = RenderOtpStep();
            Assert.Contains("An email has been sent to you", cut.Find(".alert-info").TextContent);

            SubmitReset(cut, "123456", "Secret1");
            Assert.Contains("successfully reset", cut.Find(".alert-info").TextContent);
            // The recorded arguments show that the email from step one is reused in the reset
            // call.
            Assert.Equal(new[] { "initiate ann@example.com Email", "reset ann@example.com 123456 Secret1" }, UserAccountService.Calls);

            // After a successful reset, the first button must lead to SuccessfulResetPasswordUrl
            // with redirectUri kept.
            cut.Find("button").Click();
            Assert.Equal("http://localhost/login?" + EncodedRedirectUri, NavManager.Uri);
        }

        [Fact]
        public void CancelOnEitherStepKeepsRedirectUri()
        {
            RenderPage().Find(".btn-secondary").Click();
            Assert.Equal("http://localhost/cancel?" + EncodedRedirectUri, NavManager.Uri);

            // A fresh render on the OTP step checks that its cancel button keeps the redirect too.
            RenderOtpStep().Find(".btn-secondary").Click();
            Assert.Equal("http://localhost/cancel?" + EncodedRedirectUri, NavManager.Uri);
        }

        [Fact]
        public void InvalidEmailStaysOnEmailStep()
        {
            var cut = RenderPage();
            cut.Find("#txt_Email").Change("not-an-email");
            cut.Find("form").Submit();

            Assert.Contains("Please enter a valid email", cut.Find(".validation-errors").TextContent);
            Assert.NotNull(cut.Find("#txt_Email"));
            // No recorded call: validation stops the submit before the service is reached.
            Assert.Empty(UserAccountService.Calls);
        }

        [Fact]
        public void FailedOrMissingInitiateShowsError()
        {
            // Null stands for no answer at all. Both cases must show the same error and stay on
            // the email step.
            foreach (var result in new[] { new ForgotUserPasswordInitiateResultModel { IsSuccessful = false }, null })
            {
                UserAccountService.InitiateResult = result;
                var cut = RenderOtpStep();

                Assert.Contains("Unable to send email.", cut.Find(".alert-danger").TextContent);
                Assert.NotNull(cut.Find("#txt_Email"));
            }
        }

        [Fact]
        public void ResetStepRefusesShortOtpAndPolicyBreakingPassword()
        {
            var cut = RenderOtpStep();

            // Five digits fail the OTP length rule. The reset service is not called.
            SubmitReset(cut, "12345", "Secret1");
            Assert.Contains("The OTP must be exactly 6 characters.", cut.Find(".validation-errors").TextContent);

            // "secret" has six characters yet still fails, so the page's policy also requires
            // other character classes; only the start of the message is checked.
            SubmitReset(cut, "123456", "secret");
            Assert.Contains("The password must be at least 6 characters long", cut.Find(".validation-errors").TextContent);

            // Only the initiate call was made; neither invalid submit reached the reset service.
            Assert.Single(UserAccountService.Calls);
        }

        [Fact]
        public void FailedResetShowsReasonMessageElseFailed()
        {
            var cut = RenderOtpStep();

            // The reason's attribute message is shown verbatim as the alert.
            UserAccountService.ResetResult = new ForgotUserPasswordResetResultModel { ForgotPasswordFailedReason = eForgotPasswordFailedReasonModel.InvalidOtp };
            SubmitReset(cut, "654321", "Secret1");
            Assert.Equal("The one-time password (OTP) is wrong or has already been used.", cut.Find(".alert-danger").TextContent);

            // With a null result and the fields still filled, resubmitting shows the generic text.
            UserAccountService.ResetResult = null;
            cut.Find("form").Submit();
            Assert.Equal("Failed.", cut.Find(".alert-danger").TextContent);
        }
    }
}
