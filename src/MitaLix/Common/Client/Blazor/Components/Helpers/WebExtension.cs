using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using MitaLix.Common.Client.Blazor.Entity.Common;

namespace MitaLix.Common.Client.Blazor.Components.Helpers
{
    public static class WebExtension
    {
        /// <summary>
        /// The decoded value of the parameter in the current URI, or null when it is absent.
        /// </summary>
        public static string GetQueryStringParameter(this NavigationManager navManager, string name)
        {
            return navManager.GetQueryStringParameters(name).FirstOrDefault()?.Value;
        }

        /// <summary>
        /// The named parameters present in the current URI, with their decoded values.
        /// </summary>
        public static IList<QueryStringParameter> GetQueryStringParameters(this NavigationManager navManager, params string[] names)
        {
            var query = QueryHelpers.ParseQuery(new Uri(navManager.Uri).Query);

            return names
                .Where(query.ContainsKey)
                .Select(name => new QueryStringParameter { Name = name, Value = query[name].ToString() })
                .ToList();
        }
    }
}
