using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Torrira.Diagnostic;
using Torrira.Util;
using IUnitOfWork = Evsano.Model.EvsanoDatabase.IUnitOfWork;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// The system logins (Evsano database UserLogins) that UserFacade, the multi-mode facades and
    /// PlatformSynchronizer keep beside each client's users, and the client's server lookups. A
    /// login's Id is the Id of the client-database user it signs in; its password is stored as
    /// Encrypter.Encrypt gives it (AdminFacade compares it so). A login with no client is a
    /// command-center system administrator.
    /// </summary>
    public partial class SystemFacade
    {
        #region User logins

        public virtual UserLogin CreateUserLogin(int? clientId, string userName, string email, string password, string firstName, string lastName,
            string language, string timeZoneName, bool active, bool useADAuthentication, bool mustChangePassword, bool passwordNeverExpires,
            int? commandCenterUserId)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            var login = new UserLogin
            {
                ClientId = clientId,
                UserName = userName,
                Email = email,
                Password = Encrypter.Encrypt(password),
                FirstName = firstName,
                LastName = lastName,
                Language = language,
                TimeZoneName = timeZoneName,
                Active = active,
                UseADAuthentication = useADAuthentication,
                MustChangePassword = mustChangePassword,
                PasswordNeverExpires = passwordNeverExpires,
                CommandCenterUserId = commandCenterUserId
            };
            db.UserLogins.Add(login);
            db.SaveChanges();
            return login;
        }

        /// <summary>
        /// A null password or AD flag keeps the stored one; the API token is only written when the
        /// caller may change it. Unlocking clears the failed login attempts.
        /// </summary>
        public virtual void UpdateUser(int? clientId, int userId, string userName, string email, string password, string firstName, string lastName,
            string language, string timeZoneName, bool active, bool locked, bool? useADAuthentication, bool mustChangePassword, bool passwordNeverExpires,
            string apiToken, bool canModifyApiToken)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin login = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            // As UpdateUserStatus does, a login that matches no client and id is left alone.
            if (login == null) return;

            login.UserName = userName;
            login.Email = email;
            if (password != null)
            {
                login.Password = Encrypter.Encrypt(password);
            }
            login.FirstName = firstName;
            login.LastName = lastName;
            login.Language = language;
            login.TimeZoneName = timeZoneName;
            login.Active = active;
            if (login.Locked && !locked)
            {
                login.LoginAttempts = 0;
            }
            login.Locked = locked;
            if (useADAuthentication.HasValue)
            {
                login.UseADAuthentication = useADAuthentication.Value;
            }
            login.MustChangePassword = mustChangePassword;
            login.PasswordNeverExpires = passwordNeverExpires;
            if (canModifyApiToken && login.APIToken != apiToken)
            {
                login.APIToken = apiToken;
                login.APITokenLastModification = DateTime.UtcNow;
            }
            db.SaveChanges();
        }

        public virtual void UpdateUserEmail(int clientId, int userId, string email)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin login = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (login == null) return;
            login.Email = email;
            db.SaveChanges();
        }

        public virtual void UpdateLastLoginTime(int clientId, int userId, DateTime lastLoginTime)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin login = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (login == null) return;
            login.LastLoginTime = lastLoginTime;
            db.SaveChanges();
        }

        /// <summary>
        /// Removes the login with its tokens and password history; no login, nothing is done.
        /// </summary>
        public virtual void DeleteUser(int userId, int clientId)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin login = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (login == null) return;
            foreach (var token in db.UserTokens.Where(t => t.UserLoginId == userId).ToList())
            {
                db.UserTokens.Remove(token);
            }
            foreach (var history in db.PasswordHistories.Where(h => h.UserId == userId).ToList())
            {
                db.PasswordHistories.Remove(history);
            }
            db.UserLogins.Remove(login);
            db.SaveChanges();
        }

        public virtual UserLogin GetUser(int clientId, int userId)
        {
            return DataContext.Config.GetEvsanoEntities().UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
        }

        public virtual IEnumerable<UserLogin> GetUserLogins(int clientId)
        {
            return DataContext.Config.GetEvsanoEntities().UserLogins.Where(x => x.ClientId == clientId).ToList();
        }

        /// <summary>
        /// The client's first (lowest id) active user that its security rules make administrator;
        /// null when it has none.
        /// </summary>
        public virtual Evsano.Model.ClientDatabase.User GetAdministratorUser(int clientId)
        {
            var context = DataContext.Get(clientId);
            return DataContext.Config.GetClientEntities(clientId).Users.Where(u => u.Active).OrderBy(u => u.Id).ToList()
                .FirstOrDefault(u => context.Security.IsUserAdministrator(u.Id));
        }

        /// <summary>
        /// The login of the administrator of the client bound to a command-center context; null
        /// when no client is bound to it or it has no administrator.
        /// </summary>
        public virtual UserLogin GetCommandCenterAdminUser(int contextId)
        {
            Client client = GetClientByContext(contextId);
            var admin = client != null ? GetAdministratorUser(client.Id) : null;
            return admin != null ? GetUser(client.Id, admin.Id) : null;
        }

        /// <summary>
        /// The local login (with no client) of a command-center system administrator.
        /// </summary>
        public virtual UserLogin GetCommandCenterSystemUser(int commandCenterUserId)
        {
            return DataContext.Config.GetEvsanoEntities().UserLogins.FirstOrDefault(x => x.ClientId == null && x.CommandCenterUserId == commandCenterUserId);
        }

        #endregion

        #region Client servers

        public virtual ServersInfo GetServersInfo(int clientId, IUnitOfWork uow)
        {
            Client client = uow.Clients.Where(c => c.Id == clientId).FirstOrDefault();
            if (client == null)
            {
                throw new ApplicationException("Cannot find specified client - " + clientId);
            }
            return new ServersInfo
            {
                OperationServer = uow.DatabaseServers.First(s => s.Id == client.OperationDBServerId),
                ReportingServer = uow.DatabaseServers.First(s => s.Id == client.ReportingDBServerId),
                PanelServer = uow.DatabaseServers.First(s => s.Id == client.PanelDBServerId)
            };
        }

        public virtual bool HasPanelDatabase(int clientId)
        {
            using (var connection = new SqlConnection(DataContext.Config.GetPanelServerConnectionString(GetClientPanelDBServer(clientId))))
            using (var command = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @databaseName", connection))
            {
                command.Parameters.Add(new SqlParameter("@databaseName", DataContext.Config.GetClientPanelDatabaseName(clientId)));
                connection.Open();
                return (int)command.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Creates the client's panel database and its login on the client's panel server, as the
        /// reporting database is created; a client that has one already is left as it is.
        /// </summary>
        public virtual void CreatePanelClientDatabase(int clientId)
        {
            if (HasPanelDatabase(clientId)) return;

            Client client = GetClient(clientId, false);
            string panelDatabaseName = DataContext.Config.GetClientPanelDatabaseName(clientId);
            using (var connection = new SqlConnection(DataContext.Config.GetPanelServerConnectionString(GetClientPanelDBServer(clientId))))
            {
                connection.Open();
                using (var createDBCommand = new SqlCommand("VX_sp_CreateClientDatabase", connection))
                {
                    createDBCommand.CommandType = CommandType.StoredProcedure;
                    createDBCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("ClientDBCreationTimeout", 120000);
                    createDBCommand.Parameters.Add(new SqlParameter("@databaseName", panelDatabaseName));
                    createDBCommand.ExecuteNonQuery();
                }
                using (var createLoginCommand = new SqlCommand("VX_sp_CreateLogin", connection))
                {
                    createLoginCommand.CommandType = CommandType.StoredProcedure;
                    createLoginCommand.Parameters.Add(new SqlParameter("@clientId", clientId));
                    createLoginCommand.Parameters.Add(new SqlParameter("@password", client.DatabasePassword));
                    createLoginCommand.Parameters.Add(new SqlParameter("@databaseName", panelDatabaseName));
                    createLoginCommand.Parameters.Add(new SqlParameter("@defaultSchema", "dbo"));
                    createLoginCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Turns publishing off on the client's panel database (SQL Server's sp_replicationdboption
        /// drops its publications), so nothing replicates from it while it is dropped.
        /// </summary>
        private void DisablePanelReplication(int clientId)
        {
            if (!HasPanelDatabase(clientId)) return;

            using (var connection = new SqlConnection(DataContext.Config.GetPanelServerConnectionString(GetClientPanelDBServer(clientId))))
            using (var command = new SqlCommand("sp_replicationdboption", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add(new SqlParameter("@dbname", DataContext.Config.GetClientPanelDatabaseName(clientId)));
                command.Parameters.Add(new SqlParameter("@optname", "publish"));
                command.Parameters.Add(new SqlParameter("@value", "false"));
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
