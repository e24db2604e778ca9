/*
 * Minimum counts that PasswordPolicyValidatorAttribute checks only when EnforcePasswordPolicy is
 * true. Each is a lower bound, so zero imposes nothing.
 */
namespace MitaLix.ClockWorksClientPortal.Entity
{
    public class PasswordPolicyModel
    {
        public bool EnforcePasswordPolicy { get; set; }
        public int MinimumLengthLowercase { get; set; }
        public int MinimumLengthNumeric { get; set; }
        public int MinimumLengthSpecialCharacter { get; set; }
        public int MinimumLengthTotal { get; set; }
        public int MinimumLengthUppercase { get; set; }
    }
}
