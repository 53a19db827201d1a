/*
 * Renders CheckBoxInput and DoubleInput under bUnit and checks, through the shared events list,
 * which callbacks fire and in what order when the user ticks, types, commits or clears. xUnit
 * makes a new instance per test, so the list starts empty in each.
 */
using Bunit;
using Xunit;
using com.evrivo.lib.BlazorComponents.Components.Inputs;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class InputTests : BunitContext
{
    /// <summary>
    /// Each callback appends its name, plus the new value for ValueChanged, so one equality check
    /// proves both that a callback fired and the order.
    /// </summary>
    private readonly List<string> events = new();

    [Fact]
    public void CheckBoxTickSetsValueThenNotifiesInOrder()
    {
        var cut = Render<CheckBoxInput>(p => p
            .Add(x => x.ValueChanged, (bool v) => events.Add("ValueChanged " + v))
            .Add(x => x.OnChange, () => events.Add("OnChange"))
            .Add(x => x.OnChangeAsync, () => { events.Add("OnChangeAsync"); return Task.CompletedTask; }));

        cut.Find("input").Change(true);

        Assert.True(cut.Instance.Value);
        // The expected order is ValueChanged first, then the synchronous OnChange, then
        // OnChangeAsync; reordering them in the component breaks this.
        Assert.Equal(new[] { "ValueChanged True", "OnChange", "OnChangeAsync" }, events);
    }

    [Fact]
    public async Task CheckBoxDisabledAndClear()
    {
        var cut = Render<CheckBoxInput>(p => p.Add(x => x.Value, true).Add(x => x.Disabled, true)
            .Add(x => x.ValueChanged, (bool v) => events.Add("ValueChanged " + v)));
        Assert.True(cut.Find("input").HasAttribute("disabled"));

        // Clear goes through the renderer's dispatcher; it is expected to reset the value even
        // while Disabled and to raise ValueChanged once, with false.
        await cut.InvokeAsync(cut.Instance.Clear);

        Assert.False(cut.Instance.Value);
        Assert.False(cut.Find("input").HasAttribute("checked"));
        Assert.Equal(new[] { "ValueChanged False" }, events);
    }

    [Fact]
    public void DoubleInputParsesEachKeystrokeAndNotifiesOnCommit()
    {
        var cut = Render<DoubleInput>(p => p
            .Add(x => x.ValueChanged, (double? v) => events.Add("ValueChanged " + v))
            .Add(x => x.OnInput, () => events.Add("OnInput"))
            .Add(x => x.OnInputAsync, () => { events.Add("OnInputAsync"); return Task.CompletedTask; })
            .Add(x => x.OnChange, () => events.Add("OnChange"))
            .Add(x => x.OnChangeAsync, () => { events.Add("OnChangeAsync"); return Task.CompletedTask; }));

        // Input already parses and pushes the value on each keystroke, so ValueChanged is expected
        // twice: once from Input and again from Change.
        cut.Find("input").Input("42");
        Assert.Equal(42, cut.Instance.Value);
        cut.Find("input").Change("42");

        Assert.Equal(new[] { "ValueChanged 42", "OnInput", "OnInputAsync", "ValueChanged 42", "OnChange", "OnChangeAsync" }, events);
        // ReadOnly is expected to render as the disabled attribute.
        Assert.True(Render<DoubleInput>(p => p.Add(x => x.ReadOnly, true)).Find("input").HasAttribute("disabled"));
    }

    [Fact]
    public void DoubleInputClearsOnTextThatIsNoNumber()
    {
        var cut = Render<DoubleInput>(p => p.Add(x => x.Value, 5.0)
            .Add(x => x.ValueChanged, (double? v) => events.Add("ValueChanged " + v)));

        cut.Find("input").Input("abc");

        Assert.Null(cut.Instance.Value);
        Assert.Null(cut.Find("input").GetAttribute("value"));
        // A null double? concatenates as empty text, hence "ValueChanged " with a trailing space.
        Assert.Equal(new[] { "ValueChanged " }, events);
    }
}
