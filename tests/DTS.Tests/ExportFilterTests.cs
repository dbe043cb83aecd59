/*
 * These tests check the SQL that a respondent filter equation produces, using the questionnaire
 * loaded by QuestionnaireDatabase.Run. Each body is a static method that takes the run folder,
 * because Run finds and calls it by name in the other domain; the folder itself is unused here.
 */
using System;
using Torrira.Common.FilterLib;
using Torrira.Parser;
using Xunit;

namespace DTS.Tests
{
    /// <summary>
    /// The respondent filter of the database exports (Note, PNT) and of the interviewer import, read with the
    /// project's questionnaire.
    /// </summary>
    public class ExportFilterTests
    {
        private static string FilteredIds(string _folder)
        {
            // Q2 accepts up to three answers, so the condition on code 05 must test each of its
            // mention columns, joined with OR.
            var filter = new RespondentFilterParameters { Equation = "Q2=#05" };
            return new RespondentSqlStatementGeneratorFromFilter(QuestionnaireDatabase.ProjectId, filter, 0, 0, false).GetFilteredRespondentQuery(true);
        }

        private static string BrokenEquation(string _folder)
        {
            var filter = new RespondentFilterParameters { Equation = "Q2=" };
            // A parse failure surfaces as an ArgumentException. Its message is returned, or null
            // if nothing is thrown, and a null value fails the StartsWith assertion.
            try
            {
                new RespondentSqlStatementGeneratorFromFilter(QuestionnaireDatabase.ProjectId, filter, 0, 0, false).GetFilteredRespondentQuery(true);
                return null;
            }
            catch (ArgumentException ex)
            {
                return ex.Message;
            }
        }

        [Fact]
        public void FilterOnAMultipleQuestionLooksAtEveryMention()
        {
            string sql = QuestionnaireDatabase.Run(FilteredIds);

            Assert.Contains("(Q2_1=N'05' OR Q2_2=N'05' OR Q2_3=N'05')", sql);
        }

        [Fact]
        public void EquationThatDoesNotParseIsRefused()
        {
            Assert.StartsWith("Invalid filter equation", QuestionnaireDatabase.Run(BrokenEquation));
        }
    }
}
