/*
 * Checks the SQL that RespondentFilter builds in four cases: from an API filter through
 * RespondentFilterConverter, with a user time zone set after construction, with an equation that
 * does not parse, and for quota counting. Every query reads the Survey_3_7 schema, made from
 * client 3 and survey 7. The constructor runs TestConfig's static setup first.
 */
using System;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.Data.Converters;
using Evsano.Data.Respondent;
using Xunit;

namespace Evsano.Tests
{
    public class RespondentFilterTests
    {
        public RespondentFilterTests()
        {
            TestConfig.Use();
        }

        [Fact]
        public void FilterOfTheApiBecomesTheQueryOfTheSurveyRespondents()
        {
            var dto = new RespondentFilterDTO
            {
                ClientId = 3,
                SurveyId = 7,
                State = CaseStatusType.Active,
                DispositionResults = new[] { DispositionCode.Completed, DispositionCode.Interrupted },
                Languages = new[] { "EN" },
                Expression = "ResCallCount>2",
                TimeZone = TimeZoneInfo.CreateCustomTimeZone("UTC+2", TimeSpan.FromHours(2), "UTC+2", "UTC+2")
            };
            // With the Manual option, the asserted range shows that Begin and End are taken as
            // given and then shifted to UTC.
            dto.LastActivity.OptionLastActivityType = OptionLastActivityType.Manual;
            dto.LastActivity.Begin = new DateTime(2021, 3, 1);
            dto.LastActivity.End = new DateTime(2021, 3, 31, 18, 0, 0);

            string sql = RespondentFilterConverter.Convert(dto, true).GenerateSQLQueryWithIdsOnly();

            // The query selects respondent ids only and left-joins the activity summary.
            Assert.StartsWith("SELECT ResRespondent FROM [Survey_3_7].Respondent resps WITH(NOLOCK) LEFT JOIN [Survey_3_7].RespondentActivitySummary ActivitySummary", sql);
            Assert.Contains("(resps.ResActive = 1)", sql);
            // Completed and Interrupted appear as codes 1 and 4, and a null disposition is read as
            // 0.
            Assert.Contains("(ISNULL(resps.ResDisposition, 0) IN (1, 4))", sql);
            Assert.Contains("(resps.ResLanguageCode='EN')", sql);
            // The user's period, two hours ahead of UTC, is compared in UTC.
            Assert.Contains("(resps.ResLastCallDate >= '2021-02-28T22:00:00' and resps.ResLastCallDate <= '2021-03-31T16:00:00')", sql);
            // The free expression is applied as a subquery over the respondent table.
            Assert.Contains("(resps.ResRespondent IN (SELECT a.ResRespondent FROM (SELECT r.* FROM [Survey_3_7].Respondent r WITH(NOLOCK) ) a WHERE ResCallCount>2))", sql);
        }

        [Fact]
        public void TimeZoneGivenAfterTheFilterIsMadeAppliesToItsPeriod()
        {
            // As the data export does: the filter exists, then gets the user's time zone.
            var filter = new RespondentFilter(3, 7, false) { LastCallDateTimeRange = new Torrira.Util.DateTimeRange(new DateTime(2021, 3, 1), null) };
            filter.SetUserTimeZone(TimeZoneInfo.CreateCustomTimeZone("UTC-5", TimeSpan.FromHours(-5), "UTC-5", "UTC-5"));

            // Midnight at UTC-5 is 05:00 UTC. No end was given, so only the lower bound appears.
            Assert.Contains("(resps.ResLastCallDate >= '2021-03-01T05:00:00')", filter.GenerateSQLQuery(new[] { "ResRespondent", "ResSeed" }));
        }

        [Fact]
        public void EquationThatDoesNotParseIsRefusedWithTheParsersMessage()
        {
            var filter = new RespondentFilter(3, 7, false) { Equation = "Q1=#1-5" };

            // The parse error surfaces when the SQL is generated, not when the equation is set,
            // and its message quotes the failing text.
            var error = Assert.Throws<RespondentFilterException>(() => filter.GenerateCountSQLQuery());
            Assert.Contains("#1-5", error.Message);
        }

        [Fact]
        public void QuotaCountersKeepInactiveRespondents()
        {
            string sql = new RespondentFilter(3, 7, false).GenerateSQLQueryForQuotas();

            // No active-state condition is added, unlike in the converted filter, and the rows are
            // grouped by offline user.
            Assert.DoesNotContain("ResActive =", sql);
            Assert.EndsWith(" GROUP BY resps.OfflineUserId", sql);
        }
    }
}
