using System;
using System.Reflection;

namespace MitaLix.Common.Client.Blazor.Components.Helpers
{
    public static class EnumExtension
    {
        /// <summary>
        /// The attribute of that type on the value's enum field, or null.
        /// </summary>
        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
        }
    }
}
