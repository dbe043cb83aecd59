/*
 * Reads time slot counter rows from the first table of a DataSet into TimeSlotCounter objects, and
 * turns one counter into a DataRow through ConvertToDataRow.
 */
using CommandCenter.API.Definition.CallBack;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.CallBack
{
    public class TimeSlotCounterConverter : DataTableConverter
    {
        public static IEnumerable<TimeSlotCounter> Convert(DataSet ds)
        {
            // All four columns are read as non-nullable int, so DBNull in any of them throws when
            // that row is enumerated.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(
                row => new TimeSlotCounter
                {
                    Number = row.Field<int>("TslNumber"),
                    Id = row.Field<int>("TimeSlotCounterId"),
                    MaxCounter = row.Field<int>("MaxCounter"),
                    RespondentLevel = row.Field<int>("RespondentLevel")
                });
        }
        public static DataRow Convert(TimeSlotCounter timeSlotCounter)
        {
            return ConvertToDataRow(timeSlotCounter, true);
        }
    }
}
