/*
 * Checks that ExampleJsInterop loads its JS module lazily and disposes it only when it was loaded,
 * using a hand-made runtime. It also checks the DidParameterChange extension on ParameterView and
 * Component1's markup.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Xunit;
using com.evrivo.lib.BlazorComponents.BlazorComponents;
using com.evrivo.lib.BlazorComponents.Extensions;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class LibraryTests : BunitContext
{
    // Imports itself as the module, answers each call and records its disposal, which bUnit's
    // module reference does not.
    private class RecordingJsRuntime : IJSRuntime, IJSObjectReference
    {
        /// <summary>
        /// An ordered log of each identifier with its first argument, so loading, calls and
        /// disposal are asserted as one sequence.
        /// </summary>
        public List<string> Calls { get; } = new();

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args)
        {
            Calls.Add(identifier + " " + args[0]);
            // An import returns this object as the module; any other call returns a reply built
            // from its first argument, so Prompt's return value can be checked.
            return ValueTask.FromResult((TValue)(identifier == "import" ? this : (object)("réponse à " + args[0])));
        }

        /// <summary>
        /// The cancellation overload forwards the call and ignores the token.
        /// </summary>
        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args) =>
            InvokeAsync<TValue>(identifier, args);

        public ValueTask DisposeAsync()
        {
            Calls.Add("dispose");
            return default;
        }
    }

    [Fact]
    public async Task PromptLoadsTheModuleOnceAndDisposeDisposesItOnlyOnceLoaded()
    {
        var js = new RecordingJsRuntime();
        await new ExampleJsInterop(js).DisposeAsync();
        // Disposing before any Prompt must neither import nor dispose anything.
        Assert.Empty(js.Calls);

        var interop = new ExampleJsInterop(js);
        Assert.Equal("réponse à Nom ?", await interop.Prompt("Nom ?"));
        // No second import is expected in the log for this call.
        await interop.Prompt("Âge ?");
        await interop.DisposeAsync();

        Assert.Equal(new[] { "import ./_content/com.evrivo.lib.BlazorComponents/exampleJsInterop.js",
            "showPrompt Nom ?", "showPrompt Âge ?", "dispose" }, js.Calls);
    }

    [Fact]
    public void DidParameterChangeOnlyForAPresentParameterWithAnotherValue()
    {
        var parameters = ParameterView.FromDictionary(new Dictionary<string, object> { ["Value"] = 1 });

        // True only when the key is present and its value differs; a missing key counts as
        // unchanged.
        Assert.True(parameters.DidParameterChange("Value", 2));
        Assert.False(parameters.DidParameterChange("Value", 1));
        Assert.False(parameters.DidParameterChange("Autre", 2));
    }

    [Fact]
    public void Component1RendersItsNote()
    {
        Assert.Contains("defined in the <strong>com.evrivo.lib.BlazorComponents</strong> library", Render<Component1>().Markup);
    }
}
