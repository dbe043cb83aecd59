/*
 * Reads, updates and deletes one saved case filter of a project, chosen by filter ID. Get loads
 * the stored XML definition and converts it to the API model, with the caller's case restriction
 * attached. Put and Delete first load every filter of the project and act only when the given ID
 * is among them. If it is not, they still answer 200 OK and change nothing. Put saves a rebuilt
 * XML definition through the shared helper. Delete marks the row deleted and persists the
 * collection on the system database connection.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Globalization;
using System.Web.Http;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;
using Torrira.Common.Data;
using Torrira.Common.DataAccess;
using Torrira.Common.DataLayer;
using Torrira.Common.FilterLib;
using Torrira.CC.BLL.BO;
using Torrira.CC.BLL.DSO;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.CasesFilter
{
    public class CaseFilterController : BaseApiController
    {
        private const string TableName = "CallBackRule";

        [HttpResponseContentType(typeof(CommandCenter.API.Definition.CasesFilter.CaseFilter))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int filterId)
        {
            // The case restriction the current user holds on this project is set first, and the
            // stored XML is loaded into the same definition afterwards.
            var filterDefinition = new FilterDefinition { CaseRestrictionCriterion = new CaseRestrictionDefinition().GetUserCaseRestrictionAcces((uint)projectId, CurrentIdentity.DSUserId) };
            var filterInfos = new FilterInfos();
            filterInfos.GetByFilterID(filterId);
            // Only the first row of the lookup by filter ID is read.
            var filterInfo = (FilterInfo)filterInfos[0];
            filterDefinition.SetFilterDefinitionFromXML(filterInfo.DataXML);
            return Request.CreateResponse(HttpStatusCode.OK, CaseFilterConverter.Convert(projectId, filterDefinition));
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, int filterId, [FromBody]CommandCenter.API.Definition.CasesFilter.CaseFilter caseFilter)
        {
            var filterInfos = new FilterInfos();
            filterInfos.GetByProjectID(projectId);
            // Locate returns -1 when no loaded row of this project has the FilterID. The ID is
            // formatted with the invariant culture so the lookup text does not depend on the
            // server culture.
            if (filterInfos.Locate("FilterID", filterId.ToString(CultureInfo.InvariantCulture)) != -1)
            {
                var filterDefinition = CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, caseFilter);
                filterDefinition.FilterTitle = caseFilter.FilterTitle;
                filterDefinition.ProjectID = projectId;
                // The ID that is saved comes from the body's FilterId, not from the filterId route
                // value checked above.
                filterDefinition.FilterID = caseFilter.FilterId;

                CaseFilterHelper.SaveXmlDefinitionToSql(filterDefinition.FilterID, filterDefinition.ProjectID, filterDefinition.FilterTitle, filterDefinition.GetXMLFilterDefinition());
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Delete(int projectId, int filterId)
        {
            var filterInfos = new FilterInfos();
            filterInfos.GetByProjectID(projectId);
            int n = filterInfos.Locate("FilterID", filterId.ToString(CultureInfo.InvariantCulture));
            if (n != -1)
            {
                ((FilterInfo)filterInfos[n]).MarkDeleted();
                var con = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection();
                // The collection is registered with the persistence manager through addReference
                // and then written by Persist on the system database connection.
                var pm = new PersistenceManager { Connection = con };
                pm.addReference(filterInfos);
                pm.Persist();
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
