/*
 * Async calls to the command center: set the working context by name; read system settings, Pronto
 * and Number server lists, one user and their permissions by id, and the folder, project and
 * module lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface ICommandCenterService
    {

        Task SetClientWorkingContext(string contextName);

        Task<SystemSettings> GetSystemSettings();

        Task<IEnumerable<Server>> GetProntoServers();

        Task<IEnumerable<Server>> GetNumberServers();

        Task<User> GetUser(int userId);

        Task<UserPermissions> GetUserPermissions(int userId);

        Task<IEnumerable<Folder>> GetFolders();

        Task<IEnumerable<Project>> GetProjects();

        Task<IEnumerable<ApiModule>> GetModules();
    }
}
