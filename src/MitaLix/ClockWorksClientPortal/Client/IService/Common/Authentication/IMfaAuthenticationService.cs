using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Entity.Authentication.Mfa;

namespace MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication
{
    /// <summary>
    /// The account server's MFA calls for the user signing in; the host registers the implementation.
    /// </summary>
    public interface IMfaAuthenticationService
    {
        /// <summary>
        /// Sends a verification code by the method; false when it could not be sent.
        /// </summary>
        Task<bool> TrySendMfaCodeAsync(eMfaNotificationMethodModel notificationMethod);

        Task<VerifyMfaCodeRespModel> VerifyMfaCodeAsync(VerifyMfaCodeReqModel request);
    }
}
