// Stand-in for the portal's account server: it keeps each OTP in memory and writes it to the
// console in place of the email it stands for. No accounts or passwords are kept.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.User;
using MitaLix.ClockWorksClientPortal.Entity.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Common.Notifications;
using MitaLix.ClockWorksClientPortal.Entity.UserAccount;

namespace AccountServer
{
    public class UserAccountService : IUserAccountService
    {
        private readonly Dictionary<string, string> _otps = new Dictionary<string, string>();

        public Task<ForgotUserPasswordInitiateResultModel> ForgotUserPasswordInitiateAsync(string emailAddress, eNotificationTypeModel notificationType)
        {
            string otp = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
            _otps[emailAddress] = otp;
            Console.WriteLine($"OTP for {emailAddress}: {otp}");

            return Task.FromResult(new ForgotUserPasswordInitiateResultModel { IsSuccessful = true });
        }

        public Task<ForgotUserPasswordResetResultModel> ForgotUserPasswordResetAsync(string emailAddress, string otp, string newPassword)
        {
            if (_otps.TryGetValue(emailAddress, out string issuedOtp) && issuedOtp == otp)
            {
                _otps.Remove(emailAddress);
                return Task.FromResult(new ForgotUserPasswordResetResultModel { IsSuccessful = true });
            }

            return Task.FromResult(new ForgotUserPasswordResetResultModel { ForgotPasswordFailedReason = eForgotPasswordFailedReasonModel.InvalidOtp });
        }
    }
}
