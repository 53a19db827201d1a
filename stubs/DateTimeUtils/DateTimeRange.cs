// Stand-in for the maker's separate DateTimeUtils library, which is not available here: only the
// members that Planning calls.
using System;

namespace Com.Evrivo.Lib.DateTimeUtils.Models;

public class DateTimeRange
{
    public DateTime Start { get; }
    private readonly DateTime end;

    public DateTimeRange(DateTime start, DateTime end)
    {
        Start = start;
        this.end = end;
    }

    /// <summary>
    /// True when value lies between Start and the end given, both ends included.
    /// </summary>
    public bool IsInRange(DateTime value)
    {
        return value >= Start && value <= end;
    }
}
