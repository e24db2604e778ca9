/*
 * Exercises the MFA sign-in page. It reads email and phone from the query string, offers a send
 * button for each channel present, then verifies a typed code and navigates by the result. The
 * fake MFA service supplies each result and records the calls. The tests check the buttons and
 * text shown as well as the order of send and verify calls.
 */
using System.Linq;
using Bunit;
using MitaLix.ClockWorksClientPortal.Client.Blazor.Components.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication.Mfa;
using Xunit;

namespace ClockWorksClientPortal.Client.Blazor.Components.Tests
{
    public class CmpMfaVerifyUserTests : PortalTestContext
    {
        private IRenderedComponent<CmpMfaVerifyUser> RenderPage(string query)
        {
            NavManager.NavigateTo("/mfa?" + query);
            return Render<CmpMfaVerifyUser>(ps => ps
                .Add(p => p.SuccessfulMfaUrl, "/done")
                .Add(p => p.ForceChangePasswordUrl, "/change-password"));
        }

        private IRenderedComponent<CmpMfaVerifyUser> RenderCodeStep()
        {
            // %40 decodes to @. With no phone, the single button sends by email and moves to the
            // code step.
            var cut = RenderPage("email=ann%40example.com");
            cut.Find("button").Click();
            return cut;
        }

        [Fact]
        public void SendsSmsCodeThenLogsIn()
        {
            // The phone decodes to "+1 555 0100"; with both channels present, the SMS button must
            // come first.
            var cut = RenderPage("email=ann%40example.com&phone=%2B1%20555%200100");
            var buttons = cut.FindAll("button");
            Assert.Equal(new[] { "Send SMS Verification Code", "Send Email Verification Code" }, buttons.Select(b => b.TextContent));

            buttons[0].Click();
            Assert.Contains("We've sent a code to the phone number +1 555 0100.", cut.Markup);

            // Set before the click, since the fake returns VerifyResult as it is and that is null
            // by default.
            MfaService.VerifyResult = new VerifyMfaCodeRespModel { Result = eUserAuthenticationResultTypeModel.Success };
            cut.Find("#txt_verificationCode").Change("123456");
            // On the code step, the first button submits the code.
            cut.Find("button").Click();

            Assert.Equal(new[] { "send Phone", "verify 123456" }, MfaService.Calls);
            Assert.Equal("http://localhost/done", NavManager.Uri);
        }

        [Fact]
        public void WithoutPhoneSendsByEmailOnly()
        {
            var cut = RenderPage("email=ann%40example.com");
            Assert.Equal("Send Verification Code", cut.Find("button").TextContent);
            Assert.Single(cut.FindAll("button"));

            cut.Find("button").Click();
            Assert.Contains("We've sent a code to the email ann@example.com.", cut.Markup);
            Assert.Equal(new[] { "send Email" }, MfaService.Calls);
        }

        [Fact]
        public void FailedSendShowsErrorAndKeepsSendButtons()
        {
            MfaService.SendResult = false;
            var cut = RenderCodeStep();

            Assert.StartsWith("Submit failed.", cut.Find(".alert-danger").TextContent);
            Assert.Equal("Send Verification Code", cut.Find("button").TextContent);
        }

        [Fact]
        public void LogInHandlesEachResult()
        {
            var cut = RenderCodeStep();

            // One page instance takes all three results in turn; after navigating to the
            // change-password URL, its button is still clicked for the next results.
            MfaService.VerifyResult = new VerifyMfaCodeRespModel { Result = eUserAuthenticationResultTypeModel.SuccessButNeedToChangePassword };
            cut.Find("button").Click();
            Assert.Equal("http://localhost/change-password", NavManager.Uri);

            MfaService.VerifyResult = new VerifyMfaCodeRespModel { Result = eUserAuthenticationResultTypeModel.InvalidVerificationCode };
            cut.Find("button").Click();
            Assert.Equal("Failed - The verification code is wrong or has already been used.", cut.Find(".alert-danger").TextContent);

            // A null response has no result to read, so the generic retry message shows.
            MfaService.VerifyResult = null;
            cut.Find("button").Click();
            Assert.Equal("Failed.  Please try again.", cut.Find(".alert-danger").TextContent);
        }
    }
}
