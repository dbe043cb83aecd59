/*
 * The tests exercise the report classes without running anything on a database. They cover the
 * project check of the SQL generator, the builder's refusal when a questionnaire can't be loaded,
 * the substitution of literals into an inbound-call query, the conversion of a QPrint definition
 * into a generic request, and the XML round trip of a respondent filter. The three aliased
 * namespaces each hold generated request types with the same names, such as Report and
 * ReportRequest, so the aliases keep them apart.
 */
using System.Collections.Generic;
using Torrira.Data.ReportGenerator.FilterLib;
using Torrira.Reporting;
using Torrira.Reporting.InboundCalls;
using Xunit;
using GenericRequest = Torrira.Reporting.GenericReportRequest.xml;
using LayoutRequest = Torrira.Reporting.ReportRequest.xml;
using QPrint = Torrira.Reporting.QPrintRequest.xml;

namespace Reporting.Tests
{
    /// <summary>
    /// The SQL generators up to the database: what they build from a report definition before the
    /// reporting SQL Server runs it, and the checks that stop a definition from reaching it.
    /// </summary>
    public class GeneratorTests
    {
        [Fact]
        public void GenericSqlGeneratorRefusesADefinitionWithoutProjects()
        {
            // Reporting configuration is set before the generator is built. The request itself is
            // left empty, with no projects.
            ReportingConfiguration.Use(new System.Collections.Hashtable { { "ReportingDB", "Data Source=127.0.0.1;Initial Catalog=Reporting;Integrated Security=false" } });
            LayoutRequest.ReportRequest request = new LayoutRequest.ReportRequest();
            SQLGenerator generator = new SQLGenerator(request, "anna@example.com", 7, 13);
            // GenerateSQLRequest takes the filters by ref; they start null because the project
            // check is expected to fail first.
            ReportFiltersDescription filters = null;

            // The reason comes back as a key, not a sentence, which is why the message is compared
            // to "NoProjectSelected".
            SQLGeneratorException error = Assert.Throws<SQLGeneratorException>(() => generator.GenerateSQLRequest(ref filters));
            Assert.Equal("NoProjectSelected", error.Message);
        }

        /// <summary>
        /// The report builder the web app runs every report through loads each project's questionnaire
        /// first (this test registers no directory service, so it can't) and refuses the report, whatever
        /// the cause, as an empty module; an inbound-call report has no questionnaire and is built without.
        /// </summary>
        [Fact]
        public void ReportWhoseQuestionnaireCannotBeLoadedIsRefusedExceptInboundCalls()
        {
            GenericRequest.Report openEnd = new GenericRequest.Report();
            openEnd.reportType = "OpenEnd";
            openEnd.Projects.Add(new GenericRequest.Project { id = 424242 });

            // Assert.Throws matches the exact type, so the refusal must be a plain
            // System.Exception, not a subclass.
            System.Exception error = Assert.Throws<System.Exception>(() => new GenericReportBuilder(openEnd, "en", 13));
            Assert.Equal("EmptyModuleError", error.Message);

            GenericRequest.Report inbound = new GenericRequest.Report();
            inbound.reportType = "InboundCalls";
            inbound.Projects.Add(new GenericRequest.Project { id = 424242 });
            // There is no assertion here: the test passes only if this constructor returns without
            // throwing for the same project id.
            new GenericReportBuilder(inbound, "en", 13);
        }

        [Fact]
        public void InboundCallsQueryGetsItsLinesAndTimeZoneAsSqlLiterals()
        {
            ProntoReportDBManager db = new ProntoReportDBManager("127.0.0.1", "ProntoReports", "reporting", "secret");
            string query = "SELECT * FROM Calls WHERE Dnis IN (##DNIS##) AND Project IN (##PROJECTS##) AND Tz = ##TZ##";

            // The quote in O'Neil is doubled to O''Neil, and null becomes ''. Each string is
            // wrapped in single quotes and the items are joined with ", ".
            query = db.replaceList(query, "##DNIS##", new List<string> { "5140000", "O'Neil", null });
            // Numbers are written bare, without quotes, giving "12, 13".
            query = db.replaceList(query, "##PROJECTS##", new List<uint> { 12, 13 });
            // The time zone id is written as the bare number 13.
            query = db.replaceDateTimeZoneId(query, "##TZ##", 13);

            Assert.Equal("SELECT * FROM Calls WHERE Dnis IN ('5140000', 'O''Neil', '') AND Project IN (12, 13) AND Tz = 13", query);
        }

        [Fact]
        public void QPrintDefinitionBecomesAGenericRequestOnItsProject()
        {
            QPrint.QPrintRequest qprint = new QPrint.QPrintRequest();
            qprint.id = 5;
            qprint.name = "Questionnaire print";
            qprint.projectId = 31;
            qprint.projectName = "Customer survey";
            // Completed maps to caseFilterStatus.Completed; the next test shows that Touched maps
            // to Used.
            qprint.Statistics.respondents = QPrint.Respondents.Completed;
            qprint.AdditionalOptions.htmlOption = QPrint.HTMLOption.RemoveHTML;
            GenericRequest.ReportRequest request = new GenericRequest.ReportRequest();

            // The generic request passed in is filled in place; nothing is returned.
            GenericReportRequestHelper.UpgradeQprintRequest(qprint, request);

            Assert.Equal("QPrint", request.Report.reportType);
            Assert.Equal(31, request.Report.Projects[0].id);
            Assert.Equal(GenericRequest.caseFilterStatus.Completed, request.Report.CaseFilter.caseStatus);
            Assert.Equal(GenericRequest.HTMLOption.RemoveHTML, request.Report.Layout.htmlOption);
        }

        [Fact]
        public void QPrintTouchedRespondentsBecomeUsedCases()
        {
            QPrint.QPrintRequest qprint = new QPrint.QPrintRequest();
            qprint.Statistics.respondents = QPrint.Respondents.Touched;
            GenericRequest.ReportRequest request = new GenericRequest.ReportRequest();

            GenericReportRequestHelper.UpgradeQprintRequest(qprint, request);

            Assert.Equal(GenericRequest.caseFilterStatus.Used, request.Report.CaseFilter.caseStatus);
        }

        [Fact]
        public void RespondentFilterOfAReportRoundTripsThroughItsSchema()
        {
            FilterDefinition filter = new FilterDefinition();
            filter.Equation = "Q1 = 2";
            filter.ResultCodes.Add("1");
            filter.ResultCodes.Add("14");
            filter.InterviewerIds.Add("307");
            filter.IsCallBack = true;

            FilterDefinition loaded = new FilterDefinition();
            // The XML written by the first filter is loaded into a fresh one, so every asserted
            // value has to survive serialization. The result codes keep their order.
            loaded.SetFilterDefinitionFromXML(filter.GetXMLFilterDefinition());

            Assert.Equal("Q1 = 2", loaded.Equation);
            Assert.Equal(new[] { "1", "14" }, loaded.ResultCodes.Values);
            Assert.Equal(new[] { "307" }, loaded.InterviewerIds.Values);
            Assert.True(loaded.IsCallBack);
        }
    }
}
