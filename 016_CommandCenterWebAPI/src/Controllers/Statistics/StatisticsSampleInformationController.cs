/*
 * Returns the sample information for one chart of a project, after a USM READ check that answers
 * 403 when it fails. The chart type's enum value is used as an index into the DataSet's tables,
 * and the chosen table is converted in the caller's language.
 */
#region Imports

using Evsano.Framework.Security;
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Data;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class StatisticsSampleInformationController : BaseApiController
    {
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, SampleInformationChartType type)
        {
            if (!SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "READ"))
                return Request.CreateResponse(HttpStatusCode.Forbidden);

            var ressourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;
            IEnumerable<StatisticsSampleInformation> statisticsSampleInformations = Enumerable.Empty<StatisticsSampleInformation>();
            DataSet availableSampleInformation = DashboardByProjects.GetAvailableSampleInformation(projectId);
            int tableIndex = (int)type;

            // An out-of-range index or a missing DataSet still returns 200, with an empty list.
            // For example, a type value of 2 against a DataSet with two tables gives an empty
            // result.
            if (availableSampleInformation != null && tableIndex >= 0 && tableIndex < availableSampleInformation.Tables.Count)
            {
                statisticsSampleInformations = StatisticsSampleInformationConverter.Convert(availableSampleInformation.Tables[(int)type], CurrentIdentity.Language);
            }

            return Request.CreateResponse(HttpStatusCode.OK, statisticsSampleInformations);
        }
    }
}
