using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The disabled dates of a date question as its advanced editor shows them (written from DateQuestionAdvanceModel,
    /// which builds it from the question's "DisabledDates" setting and date format). The setting is the JSON that the
    /// survey engine's date validator reads (DisabledDatesDefinition: weekdays, dates and ranges); its dates are read
    /// with the question's date format, as the engine reads them.
    /// </summary>
    public class DisabledDate
    {
        public DisabledDate(string dateFormat)
        {
            DisabledRanges = new List<DisabledDateRange>();
        }

        public DisabledDate(string dateFormat, string disabledDates) : this(dateFormat)
        {
            var definition = JsonConvert.DeserializeObject<DisabledDatesDefinition>(disabledDates);
            if (definition?.Ranges != null)
            {
                DisabledRanges = definition.Ranges.Select(r => new DisabledDateRange
                {
                    From = r.Start,
                    To = r.End,
                    FromDate = DateTimeAnswerConverter.TryParseDate(r.Start, "Date", dateFormat, null, DateTime.MinValue),
                    ToDate = DateTimeAnswerConverter.TryParseDate(r.End, "Date", dateFormat, null, DateTime.MinValue)
                }).ToList();
            }
        }

        public IList<DisabledDateRange> DisabledRanges { get; set; }
    }

    /// <summary>
    /// One range of disabled dates, inclusive at both ends: as stored and as dates.
    /// </summary>
    public class DisabledDateRange
    {
        public string From { get; set; }
        public string To { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
