/*
 * Lists the system modules of one type that belong to one telephony server. It loads the system
 * project group from the directory server and continues only when the group has a positive ID and
 * a project list. Monitoring modules are converted from the group's Monitoring deployments and
 * kept when their telephony server name equals the server's name. Remote-agent and expert modules
 * come from a directory group query filtered by a server number parsed from the server name. Any
 * other type yields an empty list with status 200.
 */
#region NameSpaceImports
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Projects;
using DirectoryServer.ProjectManagement;
using DirectoryServer.ProjectManagement.Module.System;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Converters;
using DirectoryServer;
#endregion

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>   Lists the system modules available on a telephony server. </summary>

    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProntoServerModulesController : BaseApiController
    {
        /// <summary>   Gets the modules of the given type that belong to the given server. </summary>

        [HttpResponseContentType(typeof(IEnumerable<AvailableSystemModules>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int prontoId,int type )
        {
            // Starts empty, so unmatched types and an unusable group still return an empty array.
            IList<AvailableSystemModules> modules = new List<AvailableSystemModules>();
            var group = new SystemProjectGroup(CurrentIdentity.DirectoryServerClient);
            // An ID of zero counts as no group, and nothing is looked up.
            if (group.ID > 0u && group.ProntoProjects != null)
            {
                if (type == (long)ProntoModuleType.Monitoring)
                {
                    // OfType keeps only the Monitoring deployments. They are copied into a fresh
                    // collection because the converter takes a ProjectDeploymentCollection.
                    var monitoring = group.ProntoProjects.GetDeploymentsCollection().OfType<Monitoring>();
                    var deployments = new ProjectDeploymentCollection();
                    deployments.AddRange(monitoring);
                    var module = ModulesConverter.Convert(deployments, CommandCenter.API.Enums.ModuleType.SystemModule, CurrentIdentity.DirectoryServerClient);
                    // The incoming prontoId is first mapped through ModulesHelper.GetProntoId. If
                    // no server is found, pronto?.Name is null and no module with a named
                    // telephony server matches it.
                    var pronto = CurrentIdentity.DirectoryServerClient.GetProntoServer(ModulesHelper.GetProntoId(prontoId));
                    modules = module.Where(x => x.TelephonyServer.Equals(pronto?.Name)).Select(s => new AvailableSystemModules(s.Id, s.Name)).ToList();
                }
                else if(type == (long)ProntoModuleType.RemoteAgent || type == (long)ProntoModuleType.Expert)
                {
                    var pronto = CurrentIdentity.DirectoryServerClient.GetProntoServer(ModulesHelper.GetProntoId(prontoId));
                    // The server number is recovered by stripping both name prefixes; for example,
                    // "ProntoServer12" gives 12. If the remainder is not an integer, TryParse
                    // leaves result at 0 and the filter becomes ProntoNo=0.
                    int.TryParse(pronto.Name.Replace("ProntoServer", "").Replace("TorriraTCPAConnect", ""), out int result);
                    var filter = "ProntoNo=" + result.ToString();
                    // Searches from the root node for group items of the system subtype whose
                    // module type is the requested one, restricted by the ProntoNo filter.
                    var table = CurrentIdentity.DirectoryServerClient.GetGroupListItemDescByAdvanced(CurrentIdentity.DirectoryServerClient.RootNodeId, new uint[] { (uint)DirectoryItemType.Group }, (uint)ProjectSubType.System, new uint[] { (uint)type }, filter).GetDataTable();
                    // Setting ID as the primary key throws if the returned table holds duplicate
                    // IDs.
                    table.PrimaryKey = new System.Data.DataColumn[] { table.Columns["ID"] };
                    foreach (System.Data.DataRow row in table.Rows)
                    {
                        // IDs come back as uint and are cast to int for the response model.
                        modules.Add(new AvailableSystemModules((int)row.Field<uint>("ID"), row.Field<string>("Name")));
                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK , modules);
        }
    }
}
