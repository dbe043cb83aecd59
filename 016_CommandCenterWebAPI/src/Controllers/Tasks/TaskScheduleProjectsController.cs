/*
 * Lists the working company's projects that have task-service tasks, as a paged, sortable table.
 * Projects are read from the directory server under the company's top group and converted by
 * ProjectsConverter. Only those whose id is in the set returned by GetProjectWithDTSTasks are
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.WebScheduler.Library.Helpers;
using Torrira.WebScheduler.Library.Models;
using System.Net.Http.Headers;
using System.Text;
using Torrira.Service;
using Torrira.Globalization;
using Torrira.Task.BaseLib;

namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class TaskScheduleProjectsController : BaseApiController
    {
        /// <summary>
        /// Get all active projects with tasks defined
        /// </summary>
        [HttpResponseContentType(typeof(IEnumerable<Project>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? status = null, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            var org = CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany((uint)DSDataItem.Company);
            // The directory call requests the project item kind under the top group, with its
            // remaining arguments passed as fixed values.
            var projects = ProjectsConverter.Convert(CurrentIdentity.DirectoryServerClient.GetDataListFromItemID((uint)org, (uint)DSDataItem.Project, 12000, true, 0, "", null).GetDataTable(), CurrentIdentity.DirectoryServerClient);
            var projectIds = CurrentIdentity.DirectoryServerClient.GetProjectWithDTSTasks(String.Empty);

            // Project ids are cast to uint so they compare with the directory's id list, and
            // ToArray builds the filtered array before paging.
            projects = projects.Where(z => projectIds.Contains((uint) z.Id)).ToArray();

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(projects, CurrentIdentity.Language, offset, limit, sort, search, null, true));
        }
    }
}
