/*
 * Why a reset failed. Unknown is the default value and has no message attribute; InvalidOtp
 * carries the text shown to the user.
 */
namespace MitaLix.ClockWorksClientPortal.Entity.Authentication
{
    public enum eForgotPasswordFailedReasonModel
    {
        Unknown,

        [ForgotPasswordFailedReasonModel(MessageToUser = "The one-time password (OTP) is wrong or has already been used.")]
        InvalidOtp,
    }
}
