/*
 * Converts directory user objects and agent rows into API User models. Convert copies profile
 * fields, passes the stored password through the encrypter, and turns numeric flags into booleans
 * by comparing with 1. It also marks users as active only when their directory status is Active.
 * ConvertAgents returns a lazily evaluated sequence carrying only id and user name.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evsano.Framework.Security;
using DirectoryServer.ProjectManagement;
using CommandCenter.API.Definition.Users;
using DirectoryServer;
using Torrira.USM.Business;

namespace CommandCenter.WebAPI.Converters.Users
{
    public class UserConverter : DataTableConverter
    {
        public static User Convert(VxUser user)
        {
            var com = new User
            {
                Id = (int)user.ID,
                ParentId = (int)user.ParentID,
                UserName = user.UserName,
                Firstname = user.FirstName,
                Lastname = user.LastName,
                Title = user.Title,
                Description = user.Description,
                Email = user.EmailAddress,
                Password = Encrypter.Encrypt(user.Password),
                Language = user.Language,
                TimeZoneName = APIHelper.ConvertToA4STimeZone(user.TimeZone),
                Active = user.Status == DirectoryServerClient.ObjectStatus.Active,
                MustChangePassword = user.MustChangePsw == 1,
                RemoteAgentPhoneNumber = user.RemoteAgentPhoneNumber,
                DefaultAudioMonitoringProject = System.Convert.ToInt32(user.PreferedSupervisorProjectId),
                PasswordNeverExpires = user.NeverExpirePsw == 1,
                IsSystemUser = USMUser.IsSystemUser(user.USMId),
                Trusted = user.Trusted == 1,
                Domain = user.LDAPdomain,
            };

            return com;
        }

        public static IEnumerable<User> ConvertAgents(DataTable dt)
        {
            // The query is deferred, so the table is read each time the result is enumerated.
            return dt.AsEnumerable()
                .Distinct()
                .Cast<DataRow>()
                .Select(row => new User
                {
                    Id = row.Field<int>("k_Id"),
                    UserName = row.Field<string>("UserName")
                });
        }
    }
}
