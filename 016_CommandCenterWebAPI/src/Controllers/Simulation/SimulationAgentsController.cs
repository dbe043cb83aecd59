/*
 * Returns the agents that Client-role callers can pick for an interview simulation. It finds the
 * top users placeholder group of the caller's context, looks up a user list item under it by a
 * reserved name, and turns each row of that list into an Id/Name pair. When either lookup yields
 * 0, the reply holds only the placeholder entry.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using voxSec = Evsano.Framework.Security;
namespace CommandCenter.WebAPI.Controllers.Simulation
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SimulationAgentsController : BaseApiController
    {
        /// <summary>
        /// Gets all users.
        /// </summary>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<SimulationAgents>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            Logger.Debug("SimulationAgentsController.Get");
            Logger.Info("getting all user for simulation");
            Torrira.Common.Collections.IVoxDataList userList = null;
            string userName = string.Empty;
            uint userId = uint.MaxValue;

            uint topFolderID = 0;

            topFolderID = CurrentIdentity.DirectoryServerClient.GetTopGroupWithKind((uint)CurrentIdentity.DSContextId, DirectoryServer.DirSrvCDLL.KIND_PLACE_HOLDER_USERS);

            // A top group id of 0 means none was found, so no user list is read and userList stays
            // null.
            if (topFolderID > 0)
            {
                uint tmpId = CurrentIdentity.DirectoryServerClient.GetItemIdByName(topFolderID, DirectoryServer.DirSrvCDLL.VXD_ITEM_USER_LIST, 0, 0, "_Reserved_Torrira_Users_PG_1963_");
                if (tmpId > 0)
                {
                    userList = CurrentIdentity.DirectoryServerClient.GetItems(tmpId);
                }
            }

            // The list is seeded with Id 0 and Name "***", so the reply always has at least this
            // one entry, placed first.
            var agents = new List<SimulationAgents>()
            {
                new SimulationAgents() {Id=0, Name="***"}
            };

            if (userList != null)
            {
                for (int userIndex = 0; userIndex < userList.RowCount(); userIndex++)
                {
                    if (!userName.Equals("_Reserved_Torrira_Users_PG_1963_", System.StringComparison.OrdinalIgnoreCase))
                    {
                        userId = (uint)userList.GetRowUIntValue(userIndex, "ID");
                        userName = userList.GetRowStringValue(userIndex, "Name");
                        agents.Add(new SimulationAgents { Id = (int)userId, Name = userName });
                    }
                }

                userList = null;
            }
            // The logged count includes the seeded placeholder entry.
            Logger.Trace($"SimulationAgent:{agents.Count}");
            return Request.CreateResponse(HttpStatusCode.OK, agents);
        }
    }
}
