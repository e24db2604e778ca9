/*
 * Asks the browser to run the JavaScript function exampleJsFunctions.showPrompt with a message and
 * returns its string result.
 */
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace ClockWorksClientPortal.Client.Blazor.Components
{
    public class ExampleJsInterop
    {
        public static ValueTask<string> Prompt(IJSRuntime jsRuntime, string message)
        {
            return jsRuntime.InvokeAsync<string>("exampleJsFunctions.showPrompt", message);
        }
    }
}
