/*
 * Maps shift rows to Shift objects and back. Reading subtracts one from ShiWeekDay and writing
 * adds it back, so a Shift holds its week day one lower than the stored value. Column names are
 * fixed strings that must match the incoming table.
 */
using System;
using CommandCenter.API.Definition.CallBack;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.CallBack
{
    public class ShiftConverter : DataTableConverter
    {
        /// <summary>
        /// The Select is deferred: rows are read when the result is enumerated, and again on each
        /// new enumeration.
        /// </summary>
        public static IEnumerable<Shift> Convert(DataSet ds)
        {
            // ROWINDEX, ShiShift and ShiWeekDay are read as non-nullable int and throw if DBNull;
            // e.g. stored ShiWeekDay 1 gives WeekDay 0.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(
                row => new Shift
                           {
                               RowIndex = row.Field<int>("ROWINDEX"),
                               Id = row.Field<int>("ShiShift"),
                               WeekDay = row.Field<int>("ShiWeekDay") - 1,
                               StartTime = row.Field<DateTime?>("shiStarttime"),
                               EndTime = row.Field<DateTime?>("ShiEndTime"),
                               ProjectId = row.Field<int?>("ProjectId"),
                               ModifiedBy = row.Field<int?>("ModifiedBy"),
                               Modified = row.Field<DateTime?>("Modified")
                           });
        }

        /// <summary>
        /// Same mapping as the DataSet overload, for one row.
        /// </summary>
        public static Shift Convert(DataRow row)
        {
            return new Shift
                {
                    RowIndex = row.Field<int>("ROWINDEX"),
                    Id = row.Field<int>("ShiShift"),
                    WeekDay = row.Field<int>("ShiWeekDay") - 1,
                    StartTime = row.Field<DateTime?>("shiStarttime"),
                    EndTime = row.Field<DateTime?>("ShiEndTime"),
                    ProjectId = row.Field<int?>("ProjectId"),
                    ModifiedBy = row.Field<int?>("ModifiedBy"),
                    Modified = row.Field<DateTime?>("Modified")
                };
        }
        /// <summary>
        /// A new Shift is built with WeekDay + 1, so the caller's object keeps its lower value;
        /// e.g. WeekDay 0 is written as 1.
        /// </summary>
        public static DataRow Convert(Shift shift)
        {
            return ConvertToDataRow(new Shift
            {
                RowIndex = shift.RowIndex,
                Id = shift.Id,
                WeekDay = shift.WeekDay + 1,
                StartTime = shift.StartTime,
                EndTime = shift.EndTime,
                ProjectId = shift.ProjectId,
                ModifiedBy = shift.ModifiedBy,
                Modified = shift.Modified
            }, false);
        }
    }
}
