/*
 * Builds a time-slot grid for a planning view from arbitrary data objects. On each parameter set
 * it cuts DateDebut..DateFin into slots of one Unite. It then gives each item in Datas its own
 * row, read by reflection, and marks the slots whose start lies in the item's range. Finally it
 * counts how many days of each month the range covers. CheckIfIsJourFeriee is a separate date
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Com.Evrivo.Lib.DateTimeUtils.Models;

namespace com.evrivo.lib.BlazorComponents.Components;

public partial class Planning
{
    [Parameter] public DateTime DateDebut { get; set; }
    [Parameter] public DateTime DateFin { get; set; }
    [Parameter] public UnitePlanning Unite { get; set; }
    [Parameter] public string ElementText { get; set; }
    /// <summary>
    /// Items are read by reflection and must expose the properties named by NamePropriete,
    /// DateDebutPropriete and DateFinPropriete (the last two holding DateTime), plus a property
    /// literally named Color.
    /// </summary>
    [Parameter] public IEnumerable<object> Datas { get; set; }
    [Parameter] public List<string> Bulles { get; set; }
    [Parameter] public EditTaskMethodHandler EditTaskMethod { get; set; }
    [Parameter] public string DateDebutPropriete { get; set; }
    [Parameter] public string DateFinPropriete { get; set; }
    [Parameter] public string NamePropriete { get; set; }
    [Parameter] public string SizeColumns { get; set; }


    public async Task EditTask(string name)
    {
    }
    //Proprietés
    private List<CasePlanning> _baseCasePlanning = new List<CasePlanning>();
    private List<RowPlanning> _rowPlanning = new List<RowPlanning>();
    private List<int> _daysInMonth = new List<int>();

    //Override
    protected override void OnParametersSet()
    {
        // Order matters: GenerateRowPlanning copies _baseCasePlanning, so the slots must be
        // rebuilt first or the rows would use the previous parameters' grid.
        GenerateCasePlanning();
        GenerateRowPlanning();
        DaysInMonth(DateDebut, DateFin);
        Console.WriteLine(_daysInMonth.Count());
    }

    //Méthode

    //Génére le planning principale base
    private void GenerateCasePlanning()
    {
        _baseCasePlanning = new List<CasePlanning>();
        TimeSpan unityDateTime;
        // An unset or unknown unit throws rather than producing an empty grid.
        switch (Unite)
        {
            case UnitePlanning.Jour:
                unityDateTime = new TimeSpan(1, 0, 0, 0);
                break;
            case UnitePlanning.Heure:
                unityDateTime = new TimeSpan(0, 1, 0, 0);
                break;
            case UnitePlanning.Minute:
                unityDateTime = new TimeSpan(0, 0, 1, 0);
                break;
            default:
                throw new Exception();
        }

        var fin = DateFin;
        // Slots step one unit while their start is still <= DateFin, so the last slot can end past
        // DateFin. For example, Jour from 1 Jan 00:00 to 3 Jan 00:00 gives slots starting on 1, 2
        // and 3 Jan, the last ending on 4 Jan.
        for (var current = DateDebut; current <= DateFin; current = fin)
        {
            fin = current.Add(unityDateTime);
            _baseCasePlanning.Add(new CasePlanning()
            {
                DateDebut = current,
                DateFin = fin,
                ElementPlannings = new List<ElementPlanning>()
            });
        }
    }

    private void GenerateRowPlanning()
    {
        _rowPlanning = new List<RowPlanning>();
        int i = 0;
        foreach (var d in Datas)
        {
            var type = d.GetType();
            var _name = type.GetProperty(NamePropriete).GetValue(d).ToString();
            var _colors = type.GetProperty("Color").GetValue(d).ToString();
            var _dateDebut = (DateTime)type.GetProperty(DateDebutPropriete).GetValue(d);
            var _dateFin = (DateTime)type.GetProperty(DateFinPropriete).GetValue(d);
            // Rows past the end of Bulles get no bubble; i stops growing at Bulles.Count.
            var _bulles = Bulles.ElementAtOrDefault(i);
            if (i < Bulles.Count()) { i++; }
            var newRow = new RowPlanning()
            {
                Name = _name,
                CasePlannings = new List<CasePlanning>(),
                DateDebut = _dateDebut,
                DateFin = _dateFin,
                Bulles = _bulles,
                Color = _colors,
            };
            // Each row gets fresh CasePlanning copies with their own element lists, so the adds
            // below never touch the base slots or other rows.
            newRow.CasePlannings = _baseCasePlanning.Select(c => new CasePlanning(c)).ToList();
            var taskRange = new DateTimeRange(_dateDebut, _dateFin);
            foreach (var casePlanning in newRow.CasePlannings)
            {
                var caseRange = new DateTimeRange(casePlanning.DateDebut, casePlanning.DateFin);
                // Only the slot's start is tested, so a slot is marked whenever
                // taskRange.IsInRange accepts that start, regardless of where the slot ends.
                if (taskRange.IsInRange(caseRange.Start))
                {
                    casePlanning.ElementPlannings.Add(new ElementPlanning(){Name=_name});
                }
            }           
            _rowPlanning.Add(newRow);
        }
    }

    //Génére le nombre de jours dans les mois
    private void DaysInMonth(DateTime dateDebut, DateTime dateFin)
    {
        // Counts, per calendar month, the days from dateDebut's date through dateFin's date
        // inclusive, comparing on .Date so the time of day is ignored. Example: 30 Jan to 2 Feb
        // counts 2 for January, and the month change breaks back to the year loop. The next pass
        // counts 2 for February, then passing lastDay ends both loops, giving [2, 2].
        _daysInMonth = new List<int>();
        var lastYear = dateFin.Year;
        var lastMonth = dateFin.Month;
        var lastDay = dateFin.Date;
        var current = dateDebut;
        while (current.Year <= lastYear)
        {
            
            var monthBoucle = (current.Year == lastYear) ? lastMonth : 12;
            while (current.Month <= monthBoucle)
            {
                var numberDayOnMonth = 0;
                int originMonthCase = current.Month;
                while (current.Month == originMonthCase && current.Date <= lastDay)
                {
                    numberDayOnMonth++;
                    current = current.AddDays(1);
                }
                
                _daysInMonth.Add(numberDayOnMonth);
                if (current.Month > originMonthCase || current.Date > lastDay) { break; }
            }
            if (current.Date > lastDay) { break; }
        }
    }
    public bool CheckIfIsJourFeriee(DateTime dtDate)
    {
        dtDate = dtDate.Date;

        bool isWeekDay = true;

        List<DateTime> dtFix = new List<DateTime>();
        dtFix.Add(new DateTime(dtDate.Year, 1, 1));
        dtFix.Add(new DateTime(dtDate.Year, 5, 1));
        dtFix.Add(new DateTime(dtDate.Year, 5, 8));
        dtFix.Add(new DateTime(dtDate.Year, 7, 14));
        dtFix.Add(new DateTime(dtDate.Year, 8, 15));
        dtFix.Add(new DateTime(dtDate.Year, 11, 1));
        dtFix.Add(new DateTime(dtDate.Year, 11, 11));
        dtFix.Add(new DateTime(dtDate.Year, 12, 25));


        // Despite the name, the result is true for an ordinary day. It is false for a Sunday, for
        // any fixed date above, or for any of the three computed dates below.
        isWeekDay = dtDate.DayOfWeek != DayOfWeek.Sunday && !dtFix.Contains(dtDate);

        if (isWeekDay)
        {
            // Integer arithmetic on the year gives the month and day for paques, which is then
            // moved forward one day. ascencion and pentecote follow at 38 and 49 days after
            // paques.
            int nAnnee = dtDate.Year % 19;
            int siecle = dtDate.Year / 100;
            int J = (siecle - siecle / 4 - (siecle * 8 + 13) / 25 + 19 * nAnnee + 15) % 30;
            int K = J - (J / 28) * (1 - (J / 28) * (29 / (J + 1)) * ((21 - nAnnee) / 11));
            int L = (dtDate.Year + dtDate.Year / 4 + K + 2 - siecle + siecle / 4) % 7;
            int M1 = K - L;
            int mois = 3 + (M1 + 40) / 44;
            int jour = M1 + 28 - 31 * (mois / 4);
            DateTime paques = new DateTime(dtDate.Year, mois, jour).AddDays(1);
            //Paques
            DateTime ascencion = paques.AddDays(38);
            DateTime pentecote = paques.AddDays(49);
            bool isNotPaques = DateTime.Compare(paques, dtDate) != 0;
            bool isNotAscencion = DateTime.Compare(ascencion, dtDate) != 0;
            bool isNotPentecote = DateTime.Compare(pentecote, dtDate) != 0;
            isWeekDay = (isNotPaques && isNotAscencion && isNotPentecote);
        }

        return isWeekDay;
    }

//Définition d'un case du planning
public class CasePlanning
    {
        public DateTime DateDebut { get; set; }
        public DateTime DateFin { get; set; }
	    //Element
        public List<ElementPlanning> ElementPlannings { get; set; }

        public CasePlanning() { }
        /// <summary>
        /// Copies only the bounds and starts a new empty list, so the copy shares no elements with
        /// its source.
        /// </summary>
        public CasePlanning(CasePlanning casePlanning) {
		    this.DateDebut = casePlanning.DateDebut;
            this.DateFin = casePlanning.DateFin;
            this.ElementPlannings = new List<ElementPlanning>();
        }
    }
    public class ElementPlanning
    {
        public string Name { get; set; }
        public bool Past { get; set; }
    }

    public class RowPlanning
    {
        public List<object> meres;
        public List<object> filles;
        public string Name { get; set; }
	    public List<CasePlanning> CasePlannings { get; set; }
        public DateTime DateDebut { get; set; }
        public DateTime DateFin { get; set; }
        public string Bulles;
        public string Color {get;set;}
    }

    public enum UnitePlanning
    {
        Jour,
        Heure,
        Minute
    }
    
    public delegate Task EditTaskMethodHandler(string name);
}
