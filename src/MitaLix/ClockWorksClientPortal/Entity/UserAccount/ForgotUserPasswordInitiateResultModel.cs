/*
 * Whether the OTP could be sent to the address.
 */
namespace MitaLix.ClockWorksClientPortal.Entity.UserAccount
{
    public class ForgotUserPasswordInitiateResultModel
    {
        public bool IsSuccessful { get; set; }
    }
}
