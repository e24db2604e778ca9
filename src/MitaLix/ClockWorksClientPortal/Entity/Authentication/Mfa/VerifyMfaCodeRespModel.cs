/*
 * What VerifyMfaCodeAsync answers, read through Result.
 */
namespace MitaLix.ClockWorksClientPortal.Entity.Authentication.Mfa
{
    public class VerifyMfaCodeRespModel
    {
        public eUserAuthenticationResultTypeModel Result { get; set; }
    }
}
