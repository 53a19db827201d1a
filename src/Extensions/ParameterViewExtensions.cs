/*
 * True only when the incoming parameters include the named one and its value differs from
 * parameterValue by default equality; a missing parameter counts as unchanged.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace com.evrivo.lib.BlazorComponents.Extensions;

public static class ParameterViewExtensions
{
    public static bool DidParameterChange<T>(this ParameterView parameters, string parameterName, T parameterValue)
    {
        return parameters.TryGetValue<T>(parameterName, out var value)
            && !EqualityComparer<T>.Default.Equals(value, parameterValue);
    }
}
