using System.Collections.Generic;
using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.User;
using MitaLix.ClockWorksClientPortal.Entity.Common.Notifications;
using MitaLix.ClockWorksClientPortal.Entity.UserAccount;

namespace ClockWorksClientPortal.Client.Blazor.Components.Tests
{
    /// <summary>
    /// Answers with the results a test sets and records each call.
    /// </summary>
    public class FakeUserAccountService : IUserAccountService
    {
        public ForgotUserPasswordInitiateResultModel InitiateResult { get; set; } = new ForgotUserPasswordInitiateResultModel { IsSuccessful = true };
        public ForgotUserPasswordResetResultModel ResetResult { get; set; } = new ForgotUserPasswordResetResultModel { IsSuccessful = true };
        /// <summary>
        /// One instance lives for the whole test, so a test that renders twice sees the calls of
        /// both renders.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        public Task<ForgotUserPasswordInitiateResultModel> ForgotUserPasswordInitiateAsync(string emailAddress, eNotificationTypeModel notificationType)
        {
            Calls.Add($"initiate {emailAddress} {notificationType}");
            return Task.FromResult(InitiateResult);
        }

        public Task<ForgotUserPasswordResetResultModel> ForgotUserPasswordResetAsync(string emailAddress, string otp, string newPassword)
        {
            Calls.Add($"reset {emailAddress} {otp} {newPassword}");
            return Task.FromResult(ResetResult);
        }
    }
}
