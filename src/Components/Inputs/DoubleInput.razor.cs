/*
 * Holds a nullable double that the parent binds through ValueChanged. Each input event parses the
 * typed text, then either stores and reports the number or clears to null, and then runs the input
 * callbacks. OnValueChanged re-reports the current Value and then runs the change callbacks.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public partial class DoubleInput
{
    [Parameter] public string InputClass { get; set; }
    [Parameter] public double? Value { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public bool ReadOnly { get; set; }
    [Parameter] public OnChangeMethod OnChange { get; set; }
    [Parameter] public OnChangeMethodAsync OnChangeAsync { get; set; }
    [Parameter] public OnInputMethod OnInput { get; set; }
    [Parameter] public OnInputMethodAsync OnInputAsync { get; set; }
    [Parameter] public EventCallback<double?> ValueChanged { get; set; }

    public async Task Clear()
    {
        Value = null;
        await ValueChanged.InvokeAsync(Value);
        StateHasChanged();
    }
    private async Task OnInputEvent(ChangeEventArgs args)
    {
        // TryParse uses the current culture, so with a dot-decimal culture "3.5" yields 3.5. An
        // empty string, "abc", or a non-string value (which becomes null through the as cast) goes
        // to Clear and reports null.
        if(double.TryParse(args.Value as string, out double result))
        {
            Value = result;
            await ValueChanged.InvokeAsync(result);
        }
        else
        {
            await Clear();
        }
        OnInput?.Invoke();
        if (OnInputAsync != null) { await OnInputAsync.Invoke(); }
    }

    private async Task OnValueChanged()
    {
        await ValueChanged.InvokeAsync(Value);
        OnChange?.Invoke();
        if (OnChangeAsync != null) { await OnChangeAsync.Invoke(); }
    }
        
    public delegate void OnChangeMethod();
    public delegate Task OnChangeMethodAsync();
    public delegate void OnInputMethod();
    public delegate Task OnInputMethodAsync();
}
