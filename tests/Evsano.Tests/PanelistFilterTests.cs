/*
 * Checks the SQL text that PanelistFilterQueryBuilder produces for a panelist creation-age range
 * given in days.
 */
using System;
using System.Globalization;
using Evsano.API.Panel;
using Evsano.Data.Facades.Panel;
using Xunit;

namespace Evsano.Tests
{
    public class PanelistFilterTests
    {
        [Fact]
        public void PanelistsCreatedBetweenTwoAndTenDaysAgoAreCountedInDaysToToday()
        {
            var definition = new PanelistFilterDefinition
            {
                PanelId = 4,
                Activity = new PanelistFilterDefinition.ActivityFilter { PanelistCreatedSince = new PanelistFilterDefinition.ActivityFilter.PanelistDays { MinDays = 2, MaxDays = 10 } }
            };

            string sql = new PanelistFilterQueryBuilder(definition).BuildIdQuery();

            // The expected age is the day difference from the creation time, shifted by zero
            // minutes, to today's UTC date in invariant format. Both bounds are inclusive, so ages
            // 2 through 10 match.
            string days = "DATEDIFF(day,DATEADD(minute,0,panelist.[CreatedOn]),'" + DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "')";
            Assert.Contains(days + ">=2 and " + days + "<=10", sql);
        }
    }
}
