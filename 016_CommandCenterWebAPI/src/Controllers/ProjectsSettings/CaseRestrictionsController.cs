using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    /// <summary>
    /// This controller manages the case restrictions for a project :
    /// List
    /// </summary>
    public class CaseRestrictionsController : BaseApiController
    {
        //This is the name of the table in the project's dataset, populated by CaseRestrictionDefinition
        private const string caseRestrictionTableName = "CaseAccessRestriction";

        /// <summary>
        /// Retrieves a list of case restriction definition for a project, with support for filtering, sorting and pagination.
        /// GET /api/commandcenter/project/{projectId:int}/case/restrictions
        /// </summary>
        /// <param name="projectId">The ID of the project to access.</param>
        /// <param name="offset">Pagination, number of item to skip</param>
        /// <param name="limit">Pagination, number of item to return. If not provided, all items.</param>
        /// <param name="sort">Sorting, JSON encoded object describing the column to sort by and the sort order.</param>
        /// <param name="search">Search, text-based filter to apply on all columns in the output.</param>
        /// <param name="filter">Filter, JSON-encoded object describing a key:value filter to be applied on the named columns.</param>
        /// <returns>
        /// HTTP 200 OK
        /// X-Total-Count -> the total number of entries over all pages (without filtering)
        /// X-Filtered-Count -> the total number of entries over all pages that are matching the provided filters.
        /// </returns>
        [HttpResponseContentType(typeof(IEnumerable<CaseRestriction>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_ACCESSTO_CASE_RESTRICTION_DEFINITION")]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // The restriction definitions are loaded into a named table of a fresh dataset, then
            // converted using the working company's agents to resolve user names.
            DataSet ds = new DataSet();
            new CaseRestrictionDefinition().FillRestrictionDefinition((uint)projectId, ds, caseRestrictionTableName);
            // Agents are read for the caller's working company ordered by user name, not for the
            // project.
            DataTable agents = DataManager.UserData.GetAgents((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, Torrira.Data.AgentsOrderBy.UserName);
            var allData = CaseRestrictionsConverter.Convert(ds.Tables[caseRestrictionTableName], agents);

            // Filtering, sorting and paging are applied in memory on the full converted list; with
            // no limit every item is returned.
            return Request.CreateResponse(
                 DataTableHelper.GetDataTableResult<CaseRestriction>(allData, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
