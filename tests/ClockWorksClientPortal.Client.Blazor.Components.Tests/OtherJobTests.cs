/*
 * Covers the smaller pieces: the device-verify placeholder's markup, and the JS prompt wrapper's
 * round trip through bUnit's JS interop. It also runs the password-policy validator through
 * DataAnnotations on the forgot-password reset model.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bunit;
using MitaLix.ClockWorksClientPortal.Client.Blazor.Components.Authentication;
using MitaLix.ClockWorksClientPortal.Entity;
using Xunit;

namespace ClockWorksClientPortal.Client.Blazor.Components.Tests
{
    public class OtherJobTests : PortalTestContext
    {
        [Fact]
        public void MfaVerifyDeviceRendersItsHeading()
        {
            Render<CmpMfaVerifyDevice>().MarkupMatches("<h1>TODO: Mfa verify device</h1>");
        }

        [Fact]
        public async Task PromptReturnsWhatThePageResolvesWith()
        {
            // The setup matches only this identifier and argument; the planned result is what
            // Prompt must return.
            JSInterop.Setup<string>("exampleJsFunctions.showPrompt", "Your name?").SetResult("Ann");

            Assert.Equal("Ann", await ExampleJsInterop.Prompt(JSInterop.JSRuntime, "Your name?"));
        }

        [Fact]
        public void PasswordPolicyChecksEachRequirement()
        {
            // Builds a reset model with every minimum at 2 and a total of 10, then returns all
            // validation errors. The OTP and both passwords are filled, so any remaining errors
            // come from the policy.
            List<ValidationResult> Validate(string password, bool enforce)
            {
                var model = new CmpForgotPassword.ForgotUserPasswordResetModel
                {
                    PasswordPolicy = new PasswordPolicyModel
                    {
                        EnforcePasswordPolicy = enforce,
                        MinimumLengthLowercase = 2,
                        MinimumLengthNumeric = 2,
                        MinimumLengthSpecialCharacter = 2,
                        MinimumLengthTotal = 10,
                        MinimumLengthUppercase = 2,
                    },
                    Otp = "123456",
                    NewPassword = password,
                    NewPassword2 = password,
                };
                var results = new List<ValidationResult>();
                // The final true validates every property attribute, not only [Required], so the
                // policy attribute runs.
                Validator.TryValidateObject(model, new ValidationContext(model), results, true);
                return results;
            }

            Assert.Empty(Validate("ABcd12!?xy", true));
            // Not enforced, so even one character passes.
            Assert.Empty(Validate("a", false));
            // Each password breaks exactly one rule, in order: nine characters, one lowercase, one
            // uppercase, one digit, one special.
            foreach (var password in new[] { "ABcd12!?x", "ABcD12!?XY", "Abcd12!?xy", "ABcd1x!?xy", "ABcd12!xyz" })
            {
                // Whichever rule failed, there is a single error that states all five minimums.
                var result = Assert.Single(Validate(password, true));
                Assert.Equal("The password must be at least 10 characters long and contain at least 2 lowercase letter(s), "
                    + "2 uppercase letter(s), 2 digit(s) and 2 special character(s).", result.ErrorMessage);
            }
        }
    }
}
