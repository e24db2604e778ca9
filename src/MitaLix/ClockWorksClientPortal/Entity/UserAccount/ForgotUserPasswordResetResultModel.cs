/*
 * Outcome of a reset; when IsSuccessful is false, ForgotPasswordFailedReason picks the message
 * shown to the user.
 */
using MitaLix.ClockWorksClientPortal.Entity.Authentication;

namespace MitaLix.ClockWorksClientPortal.Entity.UserAccount
{
    public class ForgotUserPasswordResetResultModel
    {
        public bool IsSuccessful { get; set; }
        public eForgotPasswordFailedReasonModel ForgotPasswordFailedReason { get; set; }
    }
}
