/*
 * Lists the projects in a directory folder as a table that can be paged, sorted, searched and
 * filtered. When no folder is given, the working company's top group is used. An optional status
 * narrows the list to published or unpublished items. Each converted project is then filled in
 * with its channel flags, module count and MarketSight settings, read from its item page
 * properties, before the table result is built in the caller's language.
 */
using CommandCenter.API.Definition.Projects;
using Evsano.Framework.Security;
using DirectoryServer;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Common.Web;
using Torrira.Common.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Torrira.Service;
using Evsano.Framework.Logging;
using Evsano.Framework.Exceptions;
using Evsano.Framework.DataAccessLayer;


namespace CommandCenter.WebAPI.Controllers.Projects
{
    public class ProjectsController : BaseApiController
    {
        /// <summary>
        /// Get All Project 
        /// </summary>
        /// <param name="status">status = 3 --> publish</param>
        [HttpResponseContentType(typeof(IEnumerable<Project>))]
        [AuthorizeSecurityRole(SecurityRole.System, SecurityRole.Client)]
        public HttpResponseMessage Get(int folderId = 0, int? status = null, bool? addModules = null,int? offset =null,int? limit = null,string sort=null, string search=null, string filter=null)
        {
            // A folderId of 0 means no folder was requested, so the top group returned for kind
            // 11001 in the working company is used instead.
            if (folderId == 0)
            {
                folderId = (int)CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany(11001u);
            }

            bool? isPublished = null;
            // Any status other than 3 sets isPublished to false, so status 1 asks for unpublished
            // items only. A null status leaves isPublished null, and no publication filter is
            // passed on.
            if (status != null)
            {
                isPublished = (status == 3);
            }
            IEnumerable<Project> projects = ProjectsConverter.Convert(CurrentIdentity.DirectoryServerClient.GetDataListFromItemID((uint)folderId, 1u, 12000u, true, 0, "", isPublished).GetDataTable(), CurrentIdentity.DirectoryServerClient);
            // Read once, outside the loop. When CAPIEnabled is false or missing, every project
            // reports EnableCAPI as false, whatever its own page property says.
            bool isCapiEnable = ((Torrira.Service.IConfiguration)(ConfigService.Instance)).GetBoolean("CAPIEnabled", false);

            foreach (var p in projects)
            {
                // Each flag falls back to "False" when its property is absent, so a missing key
                // reads as disabled instead of failing conversion.
                ISortedListEx pagePropertyList = CurrentIdentity.DirectoryServerClient.GetItemPageProperties((uint)p.Id, 12000u);
                p.EnableCATI = Convert.ToBoolean(pagePropertyList["EnableCATI", bool.FalseString]);
                p.EnableCAPI = isCapiEnable && Convert.ToBoolean(pagePropertyList["EnableCAPI", bool.FalseString]);
                p.EnableCAWI = Convert.ToBoolean(pagePropertyList["EnableCAWI", bool.FalseString]);
                p.EnablePronto = Convert.ToBoolean(pagePropertyList["EnablePronto", bool.FalseString]);
                p.EnableManual = Convert.ToBoolean(pagePropertyList["EnableManualDialing", bool.FalseString]);
                p.EnableA4S = Convert.ToBoolean(pagePropertyList["EnableA4S", bool.FalseString]);
                // Each project costs two more directory calls, this one and the page-property
                // read, and they run before any paging is applied.
                p.ModulesCount = ModulesHelper.GetProjectModulesCount(CurrentIdentity.DirectoryServerClient, p.Id);

                p.PublishInMarketSight = Convert.ToBoolean(pagePropertyList["PublishInMarketSight", bool.FalseString]);
                p.MarketSightDatasetId = pagePropertyList["MarketSightDatasetId", ""];
            }

            // Paging, sorting, searching and filtering happen here on the fully filled-in list,
            // after every project in the folder has been loaded.
            return Request.CreateResponse(projects.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
