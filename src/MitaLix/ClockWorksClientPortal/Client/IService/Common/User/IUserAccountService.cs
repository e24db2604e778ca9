using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Entity.Common.Notifications;
using MitaLix.ClockWorksClientPortal.Entity.UserAccount;

namespace MitaLix.ClockWorksClientPortal.Client.IService.Common.User
{
    /// <summary>
    /// The account server's user calls; the host registers the implementation.
    /// </summary>
    public interface IUserAccountService
    {
        /// <summary>
        /// Sends a one-time password (OTP) to the address.
        /// </summary>
        Task<ForgotUserPasswordInitiateResultModel> ForgotUserPasswordInitiateAsync(string emailAddress, eNotificationTypeModel notificationType);

        /// <summary>
        /// Sets the new password when the OTP matches the one sent to the address.
        /// </summary>
        Task<ForgotUserPasswordResetResultModel> ForgotUserPasswordResetAsync(string emailAddress, string otp, string newPassword);
    }
}
