using System;
using Xunit;

namespace Library.Tests
{
    public class TimeZoneConversionTests
    {
        [Fact]
        public void UtcTimesShiftByBiasAndDaylightSaving()
        {
            // New York: GMT-5, one hour of daylight saving from the second Sunday of March to the
            // first Sunday of November (day 2 of month 3, day 1 of month 11).
            var zone = new Torrira.Database.TimeZoneInfo(2, 3, 1, 11, -5, 1, true);
            Assert.Equal(new DateTime(2021, 1, 15, 7, 0, 0), zone.FromUTC(new DateTime(2021, 1, 15, 12, 0, 0)));
            Assert.Equal(new DateTime(2021, 7, 15, 8, 0, 0), zone.FromUTC(new DateTime(2021, 7, 15, 12, 0, 0)));
            Assert.Equal(new DateTime(2021, 7, 15, 12, 0, 0), zone.ToUTC(new DateTime(2021, 7, 15, 8, 0, 0)));
        }
    }
}
