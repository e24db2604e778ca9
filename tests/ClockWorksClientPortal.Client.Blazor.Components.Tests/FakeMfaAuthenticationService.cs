/*
 * Test double for the MFA service. Each call appends a short text such as "send Phone" or "verify
 * 123456" to Calls and returns the result the test last set. Assertions can then cover both what
 * the page asked for and how it reacted.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication.Mfa;

namespace ClockWorksClientPortal.Client.Blazor.Components.Tests
{
    /// <summary>
    /// Answers with the results a test sets and records each call.
    /// </summary>
    public class FakeMfaAuthenticationService : IMfaAuthenticationService
    {
        /// <summary>
        /// Defaults to true so that sending works unless a test checks failure.
        /// </summary>
        public bool SendResult { get; set; } = true;
        /// <summary>
        /// Null until a test sets it; VerifyMfaCodeAsync then returns null, which the page must
        /// handle.
        /// </summary>
        public VerifyMfaCodeRespModel VerifyResult { get; set; }
        public List<string> Calls { get; } = new List<string>();

        public Task<bool> TrySendMfaCodeAsync(eMfaNotificationMethodModel notificationMethod)
        {
            Calls.Add($"send {notificationMethod}");
            return Task.FromResult(SendResult);
        }

        public Task<VerifyMfaCodeRespModel> VerifyMfaCodeAsync(VerifyMfaCodeReqModel request)
        {
            Calls.Add($"verify {request.VerificationCode}");
            return Task.FromResult(VerifyResult);
        }
    }
}
