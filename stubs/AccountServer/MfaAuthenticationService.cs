// Stand-in for the portal's account server: it keeps the last MFA code in memory and writes it to
// the console in place of the SMS or email it stands for.
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using MitaLix.ClockWorksClientPortal.Client.IService.Common.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication;
using MitaLix.ClockWorksClientPortal.Entity.Authentication.Mfa;

namespace AccountServer
{
    public class MfaAuthenticationService : IMfaAuthenticationService
    {
        private string _code;

        public Task<bool> TrySendMfaCodeAsync(eMfaNotificationMethodModel notificationMethod)
        {
            _code = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
            Console.WriteLine($"MFA code by {notificationMethod}: {_code}");

            return Task.FromResult(true);
        }

        public Task<VerifyMfaCodeRespModel> VerifyMfaCodeAsync(VerifyMfaCodeReqModel request)
        {
            var result = eUserAuthenticationResultTypeModel.InvalidVerificationCode;
            if (_code != null && request.VerificationCode == _code)
            {
                _code = null;
                result = eUserAuthenticationResultTypeModel.Success;
            }

            return Task.FromResult(new VerifyMfaCodeRespModel { Result = result });
        }
    }
}
