/*
 * Holds one day's offline counts of received cases, appointments, completed and to-do cases, plus
 * the average completion hours. The JSON property "Date" is read and written through
 * ShortDateStringConverter.
 */
using Newtonsoft.Json;
using System;

namespace Evsano.Data.Analyze
{
    public class OfflineDailyTrackingDetail
    {
        [JsonConverter(typeof(ShortDateStringConverter)), JsonProperty(PropertyName = "Date")]
        public DateTime Date { get; set; }
        public int ReceivedCases { get; set; }
        public int Appointments { get; set; }
        public int Completed { get; set; }
        public double AvgCompletedHours { get; set; }
        public int ToDo { get; set; }
    }
}
