/*
 * Loads a JavaScript module lazily and calls its showPrompt function. The import runs on the first
 * Prompt call, and disposal releases the module only if it was loaded.
 */
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents;

public class ExampleJsInterop : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ExampleJsInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/com.evrivo.lib.BlazorComponents/exampleJsInterop.js").AsTask());
    }

    public async ValueTask<string> Prompt(string message)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("showPrompt", message);
    }

    public async ValueTask DisposeAsync()
    {
        // Checking IsValueCreated avoids triggering an import just to dispose of it.
        if (moduleTask.IsValueCreated)
        {
            var module = await moduleTask.Value;
            await module.DisposeAsync();
        }
    }
}
