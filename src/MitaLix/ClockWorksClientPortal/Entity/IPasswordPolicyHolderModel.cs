namespace MitaLix.ClockWorksClientPortal.Entity
{
    /// <summary>
    /// A model whose password fields are checked by <see cref="PasswordPolicyValidatorAttribute"/>
    /// against this policy.
    /// </summary>
    public interface IPasswordPolicyHolderModel
    {
        PasswordPolicyModel PasswordPolicy { get; }
    }
}
