/*
 * Lists a project's saved case filters and creates new ones. Post converts the API model to a
 * filter definition and draws a new ID from the FiltersDefinition ID generator. It saves the XML
 * definition through the shared helper and answers 201 Created. The new ID is written back into
 * the body, and a Location header points at the single-filter route.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;
using Torrira.Common.Data;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.CasesFilter
{
    public class CaseFiltersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Filter>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            var filterInfos = new FilterInfos();
            filterInfos.GetByProjectID(projectId);
            return Request.CreateResponse(HttpStatusCode.OK, FilterConverter.Convert(filterInfos));
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, [FromBody]CommandCenter.API.Definition.CasesFilter.CaseFilter caseFilter)
        {
            var filterDefinition = CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, caseFilter);
            // The ID is drawn before saving and copied into both the definition and the returned
            // model, so the body and the Location header carry the same value.
            int newFilterId = new IDGenerator { TableName = "FiltersDefinition" }.NextID;
            filterDefinition.FilterTitle = caseFilter.FilterTitle;
            filterDefinition.ProjectID = projectId;
            filterDefinition.FilterID = newFilterId;
            caseFilter.FilterId = newFilterId;
            CaseFilterHelper.SaveXmlDefinitionToSql(filterDefinition.FilterID, filterDefinition.ProjectID, filterDefinition.FilterTitle, filterDefinition.GetXMLFilterDefinition());

            var response = Request.CreateResponse(HttpStatusCode.Created, caseFilter);
            // Url.Link resolves the named CaseFiltersApi route with projectId and filterId.
            // Combining it with the request URI makes the Location absolute.
            response.Headers.Location = new Uri(Request.RequestUri, Url.Link("CaseFiltersApi", new { projectId = projectId, filterId = caseFilter.FilterId }));

            return response;
        }
    }
}
