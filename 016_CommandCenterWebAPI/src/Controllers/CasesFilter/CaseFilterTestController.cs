/*
 * Tests a case filter without saving it. When an equation is present, it is parsed against the
 * project's questionnaire, and any parse errors are returned as an invalid filter. Otherwise the
 * filter is converted and run through a respondent SQL generator, and the result is returned as
 * the count in the same object. Both outcomes answer 200 OK, and IsValid tells them apart.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;
using Torrira.Common.Data;
using Torrira.Common.DataAccess;
using Torrira.Common.FilterLib;
using Torrira.Data;
using DirectoryServer.ProjectManagement;

namespace CommandCenter.WebAPI.Controllers.CasesFilter
{
    public class CaseFilterTestController : BaseApiController
    {
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.CasesFilter.CaseFilter))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, [FromBody]CommandCenter.API.Definition.CasesFilter.CaseFilter caseFilter)
        {
            if (!string.IsNullOrEmpty(caseFilter.Equation))
            {
                // Parsing runs before conversion, so an equation with errors never reaches the SQL
                // generator. The error messages are joined with commas into Summary.
                var parseResults = new Torrira.Common.SyntaxParser.EquationParser(QuestionnaireManager.GetQuestionnaireForProject(projectId)).ParseEquation(caseFilter.Equation);
                if (parseResults.Errors.Count > 0)
                {
                    caseFilter.Summary = string.Join(",", parseResults.Errors.ToArray());
                    caseFilter.IsValid = false;
                    return Request.CreateResponse(HttpStatusCode.OK, caseFilter);
                }

            }
            var filterDefinition = CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, caseFilter);
            var project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            // The project's A4S flag is read through the directory server and passed to the
            // generator.
            var sqlGenerator = new RespondentSqlStatementGeneratorFromFilter(projectId, filterDefinition, CurrentIdentity.TimeZone, enableA4S: project.EnableA4S);
            caseFilter.Count = (long)sqlGenerator.TestFilter();
            caseFilter.Summary = "";
            caseFilter.IsValid = true;
            // MaxRecords is set only for callback assignment filters, from the MaxCBAssignmentSize
            // setting with 5000 passed as the default. Every other filter type gets 0.
            caseFilter.MaxRecords = caseFilter.CaseFilterType == CaseFilterTypeEnum.CaseFilterTypeCBAssignment ? Torrira.Service.ConfigService.Instance.GetInt("MaxCBAssignmentSize", 5000) : 0;
            return Request.CreateResponse(HttpStatusCode.OK, caseFilter);
        }
    }
}
