/*
 * Renders Planning over small date ranges and reads its table back: month header spans, day header
 * classes, and one character per slot showing where each row has a mark. Items are plain records
 * whose members are named by string, so NamePropriete, DateDebutPropriete and DateFinPropriete
 * must match Tache's properties. CheckIfIsJourFeriee is also called directly and is expected to
 * return false for non-working days.
 */
using Bunit;
using Xunit;
using com.evrivo.lib.BlazorComponents.Components;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class PlanningTests : BunitContext
{
    private record Tache(string Nom, string Color, DateTime Debut, DateTime Fin);

    private readonly List<string> edited = new();

    /// <summary>
    /// Bulles gets one tooltip per item in item order, and EditTaskMethod records each name it
    /// receives in edited.
    /// </summary>
    private IRenderedComponent<Planning> RenderPlanning(DateTime debut, DateTime fin, Planning.UnitePlanning unite, params Tache[] taches) =>
        Render<Planning>(p => p
            .Add(x => x.DateDebut, debut).Add(x => x.DateFin, fin).Add(x => x.Unite, unite)
            .Add(x => x.ElementText, "Tâches").Add(x => x.SizeColumns, "20px").Add(x => x.Datas, taches)
            .Add(x => x.NamePropriete, "Nom").Add(x => x.DateDebutPropriete, "Debut").Add(x => x.DateFinPropriete, "Fin")
            .Add(x => x.Bulles, taches.Select(t => "Bulle " + t.Nom).ToList())
            .Add(x => x.EditTaskMethod, name => { edited.Add(name); return Task.CompletedTask; }));

    /// <summary>
    /// Only cells with colspan are month cells; the result reads as "MONTH:span" pairs.
    /// </summary>
    private static string MonthHeader(IRenderedComponent<Planning> cut) =>
        string.Join(" ", cut.FindAll("thead.planning-header-months th[colspan]").Select(th => th.TextContent + ":" + th.GetAttribute("colspan")));

    // One character a slot: x where the row has a mark.
    private static string[] Marks(IRenderedComponent<Planning> cut) =>
        cut.FindAll("tr.planning-body-row").Select(row => string.Concat(row.QuerySelectorAll("td").Skip(1).SkipLast(1)
            .Select(td => td.QuerySelector(".planning-body-element") is null ? '-' : 'x'))).ToArray();

    /// <summary>
    /// The month name in the current culture, upper-cased, as the test expects the header to show
    /// it.
    /// </summary>
    private static string Upper(int year, int month) => new DateTime(year, month, 1).ToString("MMMM").ToUpperInvariant();

    [Fact]
    public void RendersMonthsDaysAndOneMarkedRowPerItem()
    {
        // Thursday 30 April to Monday 4 May 2026: 1 May is a holiday, then a weekend.
        var cut = RenderPlanning(new(2026, 4, 30), new(2026, 5, 4), Planning.UnitePlanning.Jour,
            new Tache("A", "red", new(2026, 4, 30), new(2026, 5, 4)),
            new Tache("B", "blue", new(2026, 5, 3), new(2026, 5, 4, 12, 0, 0)),
            new Tache("C", "green", new(2026, 5, 5), new(2026, 5, 8)));

        // From 30 April to 4 May: one April slot, four May slots.
        Assert.Equal($"{Upper(2026, 4)}:1 {Upper(2026, 5)}:4", MonthHeader(cut));
        // Expected class for each day from 30 April to 4 May.
        var expected = new[] { "hidden", "end", "end", "end", "visible" };
        var days = cut.FindAll("thead.planning-header th > div");
        for (int i = 0; i < expected.Length; i++)
        {
            var day = new DateTime(2026, 4, 30).AddDays(i);
            // Today's day takes the now class instead, so the test holds on any run date; only
            // month and day are compared.
            var today = day.Month == DateTime.Now.Month && day.Day == DateTime.Now.Day;
            Assert.Equal("planning-header-case-" + (today ? "now" : expected[i]), days[i].ClassName);
        }
        // C starts after DateFin, so it gets no row.
        Assert.Equal(new[] { "A", "B" }, cut.FindAll("td.planning-body-row-title").Select(td => td.TextContent));
        // A covers the whole range but is marked only on 30 April and 4 May, with no marks on the
        // holiday and the weekend; B, starting on Sunday 3 May, is marked only on 4 May.
        Assert.Equal(new[] { "x---x", "----x" }, Marks(cut));
        var mark = cut.Find(".planning-body-element");
        Assert.Equal("Bulle A", mark.GetAttribute("title"));
        Assert.Equal("background-color:red", mark.GetAttribute("style"));

        // With fewer Bulles than rows, the second row's mark is expected to render with no title.
        cut.Render(p => p.Add(x => x.Bulles, new List<string> { "Bulle A" }));
        Assert.Equal(new[] { "Bulle A", null }, cut.FindAll("tr.planning-body-row")
            .Select(row => row.QuerySelector(".planning-body-element")!.GetAttribute("title")));
    }

    [Fact]
    public void ClickOnRowTitleOrMarkCallsEditTaskMethodWithTheRowName()
    {
        var cut = RenderPlanning(new(2026, 4, 28), new(2026, 4, 29), Planning.UnitePlanning.Jour,
            new Tache("A", "red", new(2026, 4, 28), new(2026, 4, 29)));

        cut.Find("td.planning-body-row-title").Click();
        cut.Find(".planning-body-element").Click();

        // The title cell and the mark both pass the row's name.
        Assert.Equal(new[] { "A", "A" }, edited);
    }

    [Fact]
    public void MonthHeaderSplitsAtTheYearEnd()
    {
        var cut = RenderPlanning(new(2025, 12, 30), new(2026, 1, 2), Planning.UnitePlanning.Jour);

        // 30–31 December and 1–2 January: two spans of two, split at the year change.
        Assert.Equal($"{Upper(2025, 12)}:2 {Upper(2026, 1)}:2", MonthHeader(cut));
    }

    [Fact]
    public void HourUnitGivesOneSlotAnHour()
    {
        // Spring 2024, whose Easter Sunday is 31 March.
        var cut = RenderPlanning(new(2024, 4, 2, 8, 0, 0), new(2024, 4, 2, 11, 0, 0), Planning.UnitePlanning.Heure,
            new Tache("A", "red", new(2024, 4, 2, 9, 0, 0), new(2024, 4, 2, 10, 30, 0)));

        // Heure from 8:00 to 11:00 gives four hourly slots; a 9:00–10:30 item marks the 9:00 and
        // 10:00 slots.
        Assert.Equal(new[] { "-xx-" }, Marks(cut));
    }

    [Fact]
    public void TodayIsHighlightedInTheDayHeader()
    {
        var cut = RenderPlanning(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), Planning.UnitePlanning.Jour);

        // The day header shows the two-digit day number.
        Assert.Equal(DateTime.Today.ToString("dd"), cut.Find(".planning-header-case-now").TextContent);
    }

    [Fact]
    public void HolidayCheckIsFalseForSundaysAndFrenchHolidays()
    {
        var planning = new Planning();
        DateTime[] holidays =
        {
            new(2026, 5, 3), new(2026, 1, 1), new(2026, 5, 1), new(2026, 5, 8), new(2026, 7, 14, 10, 0, 0),
            new(2026, 8, 15), new(2026, 11, 1), new(2026, 11, 11), new(2026, 12, 25),
            new(2026, 4, 6), new(2026, 5, 14), new(2026, 5, 25),
            new(2024, 4, 1), new(2024, 5, 9), new(2024, 5, 20),
        };
        DateTime[] workingDays = { new(2026, 5, 2), new(2026, 4, 7), new(2024, 4, 2) };

        // Sundays and the listed holidays give false, and a time of day on a holiday (14 July at
        // 10:00) changes nothing.
        Assert.All(holidays, d => Assert.False(planning.CheckIfIsJourFeriee(d)));
        // Saturday 2 May 2026 counts as a working day here, along with the Tuesdays after the
        // Easter Mondays.
        Assert.All(workingDays, d => Assert.True(planning.CheckIfIsJourFeriee(d)));
    }
}
