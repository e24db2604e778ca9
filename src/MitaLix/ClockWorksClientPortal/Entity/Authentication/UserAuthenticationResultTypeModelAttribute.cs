using System;

namespace MitaLix.ClockWorksClientPortal.Entity.Authentication
{
    /// <summary>
    /// The message shown to the user for an <see cref="eUserAuthenticationResultTypeModel"/> value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class UserAuthenticationResultTypeModelAttribute : Attribute
    {
        public string MessageToUser { get; set; }
    }
}
