/*
 * Copies schedule fields between the internal schedule definition and the web API schedule. It
 * also converts weekdays between a bit mask and an array of `DayOfWeek` values. Each day's bit is
 * 2 raised to its `DayOfWeek` number, from Sunday = 1 up to Saturday = 64.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.WebAPI.Converters
{
    public static class ScheduleConverter
    {
        public static Evsano.API.WebAPI.Definition.Schedule ConvertToAPISchedule(Evsano.API.Schedule.ScheduleDefinition definition)
        {
            var schedule = new Evsano.API.WebAPI.Definition.Schedule
            {
                ScheduleType = definition.ScheduleType,
                StartDate = definition.StartDate,
                EndDate = definition.EndDate,
                Frequence = definition.Frequence,
                FrequenceInterval = definition.FrequenceInterval,
                DayOfMonth = definition.DayOfMonth,
                HourInterval = definition.HourInterval
            };
            // A mask of zero or below leaves the API weekdays unset. Bits above 64 are ignored.
            if (definition.Weekdays > 0)
            {
                var weekdays = new List<DayOfWeek>();
                // The days are checked from Sunday to Saturday, so the array is always in week
                // order. A mask of 10 (2 + 8) gives [Monday, Wednesday].
                if ((definition.Weekdays & 1) == 1)
                {
                    weekdays.Add(DayOfWeek.Sunday);
                }
                if ((definition.Weekdays & 2) == 2)
                {
                    weekdays.Add(DayOfWeek.Monday);
                }
                if ((definition.Weekdays & 4) == 4)
                {
                    weekdays.Add(DayOfWeek.Tuesday);
                }
                if ((definition.Weekdays & 8) == 8)
                {
                    weekdays.Add(DayOfWeek.Wednesday);
                }
                if ((definition.Weekdays & 16) == 16)
                {
                    weekdays.Add(DayOfWeek.Thursday);
                }
                if ((definition.Weekdays & 32) == 32)
                {
                    weekdays.Add(DayOfWeek.Friday);
                }
                if ((definition.Weekdays & 64) == 64)
                {
                    weekdays.Add(DayOfWeek.Saturday);
                }
                schedule.Weekdays = weekdays.ToArray();
            }

            return schedule;
        }

        public static Evsano.API.Schedule.ScheduleDefinition ConvertToScheduleDefinition(Evsano.API.WebAPI.Definition.Schedule schedule)
        {
            var definition = new Evsano.API.Schedule.ScheduleDefinition
            {
                ScheduleType = schedule.ScheduleType,
                StartDate = schedule.StartDate,
                EndDate = schedule.EndDate,
                Frequence = schedule.Frequence,
                FrequenceInterval = schedule.FrequenceInterval,
                DayOfMonth = schedule.DayOfMonth,
                HourInterval = schedule.HourInterval
            };
            // A null or empty weekday list leaves the definition's `Weekdays` at its initial
            // value.
            if (schedule.Weekdays != null && schedule.Weekdays.Any())
            {
                int weekdays = 0;
                foreach (var weekday in schedule.Weekdays)
                {
                    // Adds 2 to the power of each `DayOfWeek` number, so Monday and Wednesday give
                    // 2 + 8 = 10. The values are summed rather than OR-ed, so a day listed twice
                    // adds its bit twice. Monday twice gives 4, which reads back as Tuesday.
                    weekdays += (int)Math.Pow(2, (int)weekday);
                }
                definition.Weekdays = weekdays;
            }

            return definition;
        }
    }
}
