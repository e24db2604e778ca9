namespace MitaLix.ClockWorksClientPortal.Entity.Authentication
{
    /// <summary>
    /// Every value but the two successes carries the message shown to the user.
    /// </summary>
    public enum eUserAuthenticationResultTypeModel
    {
        [UserAuthenticationResultTypeModel(MessageToUser = "The verification code is wrong or has already been used.")]
        InvalidVerificationCode,

        Success,
        SuccessButNeedToChangePassword,
    }
}
