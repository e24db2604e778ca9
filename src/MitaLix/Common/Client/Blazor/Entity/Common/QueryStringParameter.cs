/*
 * A query-string name with its decoded value, as built by GetQueryStringParameters.
 */
namespace MitaLix.Common.Client.Blazor.Entity.Common
{
    public class QueryStringParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
