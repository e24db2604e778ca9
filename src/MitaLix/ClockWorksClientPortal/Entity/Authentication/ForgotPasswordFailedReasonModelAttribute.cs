using System;

namespace MitaLix.ClockWorksClientPortal.Entity.Authentication
{
    /// <summary>
    /// The message shown to the user for an <see cref="eForgotPasswordFailedReasonModel"/> value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ForgotPasswordFailedReasonModelAttribute : Attribute
    {
        public string MessageToUser { get; set; }
    }
}
