/*
 * Wraps a checkbox whose bool Value is bound two-way through ValueChanged. A change event or Clear
 * stores the new value and reports it to the parent. A change event then runs the optional sync
 * callback and then the async callback.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public partial class CheckBoxInput
{
    [Parameter] public string Class { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public bool Value { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public OnChangeMethod OnChange { get; set; }
    [Parameter] public OnChangeMethodAsync OnChangeAsync { get; set; }
    [Parameter] public EventCallback<bool> ValueChanged { get; set; }

    public async Task Clear()
    {
        Value = false;
        await ValueChanged.InvokeAsync(Value);
        StateHasChanged();
    }
    private async Task OnValueChanged(ChangeEventArgs args)
    {
        // A non-bool event value makes this cast throw.
        Value = (bool)args.Value;
        await ValueChanged.InvokeAsync(Value);
        OnChange?.Invoke();
        if (OnChangeAsync != null) { await OnChangeAsync.Invoke(); }
    }
    
    public delegate void OnChangeMethod();
    public delegate Task OnChangeMethodAsync();
}
