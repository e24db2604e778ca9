/*
 * Validates a password property against a policy taken from the object being validated, not from
 * the attribute. Because of this, one attribute serves any model that implements
 * IPasswordPolicyHolderModel. It counts each character class against its minimum. When any count
 * falls short, it returns one error that names all five minimums.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MitaLix.ClockWorksClientPortal.Entity
{
    /// <summary>
    /// Checks a password against the policy of the model that holds it. A blank value is left to
    /// [Required]; a model with no policy, or one not enforced, passes.
    /// </summary>
    public class PasswordPolicyValidatorAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A model that does not implement the interface yields null here.
            PasswordPolicyModel policy = (validationContext.ObjectInstance as IPasswordPolicyHolderModel)?.PasswordPolicy;
            string password = value as string;

            if (policy == null || !policy.EnforcePasswordPolicy || string.IsNullOrWhiteSpace(password))
                return ValidationResult.Success;

            // Anything that is neither a letter nor a digit counts as special, including spaces.
            // Example with every minimum at 2 and a total of 10: "ABcd12!?xy" passes, while
            // "ABcd12!xyz" has one special character and fails.
            if (password.Length >= policy.MinimumLengthTotal
                && password.Count(char.IsLower) >= policy.MinimumLengthLowercase
                && password.Count(char.IsUpper) >= policy.MinimumLengthUppercase
                && password.Count(char.IsDigit) >= policy.MinimumLengthNumeric
                && password.Count(c => !char.IsLetterOrDigit(c)) >= policy.MinimumLengthSpecialCharacter)
                return ValidationResult.Success;

            // Passing the member name ties the error to the validated property, so a form shows it
            // beside that field.
            return new ValidationResult(
                $"The password must be at least {policy.MinimumLengthTotal} characters long and contain at least " +
                $"{policy.MinimumLengthLowercase} lowercase letter(s), {policy.MinimumLengthUppercase} uppercase letter(s), " +
                $"{policy.MinimumLengthNumeric} digit(s) and {policy.MinimumLengthSpecialCharacter} special character(s).",
                new[] { validationContext.MemberName });
        }
    }
}
