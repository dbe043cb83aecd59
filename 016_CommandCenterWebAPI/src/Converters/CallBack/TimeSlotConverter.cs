/*
 * Maps time slot rows to TimeSlot objects and merges edited slots back into a DataSet. Reading
 * turns the seven Day columns into flags and fetches a counter count for each row through
 * TimeSlotCounters. Merge gives a new slot (Id 0) the next free number, or replaces the row of an
 * existing one, then imports it and commits the table's changes.
 */
using System;
using CommandCenter.API.Definition.CallBack;
using Torrira.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.CallBack
{
    public class TimeSlotConverter : DataTableConverter
    {
        /// <summary>
        /// Deferred Select: each enumeration converts every row again, including the counter-count
        /// lookup.
        /// </summary>
        public static IEnumerable<TimeSlot> Convert(DataSet ds, int projectId)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(
                row => Convert(row , projectId));
        }

        public static TimeSlot Convert(DataRow row, int projectId)
        {
            // A Day column counts as set only when it equals 1; any other value gives false, and
            // DBNull in these int columns throws.
            return new TimeSlot
            {
                Id = row.Field<int>("TslNumber"),
                Slot = row.Field<int>("TslTimeSlot"),
                Day1 = row.Field<int>("Day1") == 1,
                Day2 = row.Field<int>("Day2") == 1,
                Day3 = row.Field<int>("Day3") == 1,
                Day4 = row.Field<int>("Day4") == 1,
                Day5 = row.Field<int>("Day5") == 1,
                Day6 = row.Field<int>("Day6") == 1,
                Day7 = row.Field<int>("Day7") == 1,
                StartTime = row.Field<DateTime>("TslStartTime"),
                EndTime = row.Field<DateTime>("TslEndTime"),
                MaxCounter = row.Field<int>("MaxCounter"),
                ResetOnLevelChange = row.Field<bool>("ResetOnLevelChange"),
                TimeSlotUsageRange = row.Field<int>("TimeSlotUsageRange"),
                TimeSlotRestrictionOverride = row.Field<int>("TimeSlotRestrictionOverride"),
                TimeSlotCounters = new List<TimeSlotCounter>(),
                CountTimeSlotCounters = new TimeSlotCounters().GetCountTimeSlotCounters((uint) projectId,"TimeSlotCounter",row.Field<int>("TslNumber"))
            };
        }

        public static DataRow Convert(TimeSlot timeSlot)
        {
            return ConvertToDataRow(timeSlot, true);
        }

        /// <summary>
        /// Slots are merged one at a time, so a new slot sees the Max that earlier merges in the
        /// same call produced.
        /// </summary>
        public static void Merge(IEnumerable<TimeSlot> timeSlots, DataSet ds)
        {
            foreach (TimeSlot timeSlot in timeSlots)
            {
                Merge(timeSlot, ds);
            }
        }

        public static void Merge(TimeSlot timeSlot, DataSet ds)
        {
            // Id 0 marks a slot that has no row yet.
            if (timeSlot.Id == 0)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The new number is one past the highest TslTimeSlot; e.g. existing 1, 2 and 5
                    // give Id 6. The int cast needs TslTimeSlot to be an int column.
                    timeSlot.Id = timeSlot.Slot =  ((int) ds.Tables[0].Compute("Max(TslTimeSlot)", "")) + 1;
                }
                else
                {
                    // With no rows the first slot gets Id 1.
                    timeSlot.Id = 1;
                }
            }
            else
            {
                // The filter string is "TslNumber = " plus the id, e.g. "TslNumber = 3"; it
                // targets the row this edit replaces.
                ds.Tables[0]
                  .Delete(string.Format("TslNumber = {0}", timeSlot.Id));

            }
            // Slot is always set equal to Id, for new and existing slots alike.
            timeSlot.Slot = timeSlot.Id;
            ds.Tables[0].ImportRow(Convert(timeSlot));
            // AcceptChanges removes rows marked Deleted and leaves the imported row Unchanged, so
            // the table holds only the current version.
            ds.Tables[0].AcceptChanges();
        }
    }
}
