/*
 * Data-access methods of the partial SystemFacade for inbound mailbox and outbound SMS settings,
 * dataset sync queues, single sign-on codes, recurring tasks, SQL application locks, service
 * heartbeat checks and survey change logging. Most methods get a unit of work from
 * EFDataManager.NewEvsanoModel, load an entity, change it and call SaveChanges on that same unit
 * of work. Lookup methods with an optional IUnitOfWork let update and delete methods pass theirs
 * in, so the entity they change is the one SaveChanges writes. A few methods skip Entity Framework
 * and run SqlClient commands on connections they create or are given.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.Model.EvsanoDatabase;
using Evsano.Resources;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MarketSightDataset = Evsano.Model.EvsanoDatabase.MarketSightDataset;
using ClientDatabase = Evsano.Model.ClientDatabase;

namespace Evsano.Data.Facades
{
    public partial class SystemFacade
    {
        //The process of updating a IMAP/email config
        public virtual void UpdateIncomingMailbox(int id, int clientId, string email, string serverAddress, int serverPort, Protocol protocol, bool active, string username,
            string password, bool useSSL)
        {
            // The same unit of work goes to the lookup and the duplicate check below, so the
            // entity changed here is tracked by the object whose SaveChanges runs at the end.
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);

            var incomingMail = GetIncomingMailbox(id, uof);
            if (incomingMail != null)
            {
                // If the duplicate check returns true the record is left untouched and an
                // exception is thrown; a record that is not found makes the whole method a silent
                // no-op.
                if (!ClientHasIncomingMailbox(clientId, id, email, uof))
                {
                    incomingMail.ClientId = clientId;
                    incomingMail.InboxEmail = email;
                    incomingMail.Protocol = protocol.ToString();
                    incomingMail.ServerAddress = serverAddress;
                    incomingMail.ServerPort = serverPort;
                    incomingMail.Active = active;
                    // username and password must be non-null, since Trim and Equals are called on
                    // them directly.
                    incomingMail.Username = username.Trim();
                    incomingMail.UseSSL = useSSL;
                    // The password is replaced only when it differs ignoring case, and then only
                    // if it is empty or has non-space text: "" clears the stored value, "   "
                    // keeps the old one, and " abc " is stored as "abc".
                    if (!password.Equals(incomingMail.Password, StringComparison.OrdinalIgnoreCase))
                    {
                        if (password.Length == 0 || password.Trim().Length > 0)
                        {
                            incomingMail.Password = password.Trim();
                        }
                    }

                    uof.SaveChanges();
                }
                else
                {
                    throw new ApplicationException(ErrorMessages.DuplicateIncomingMailConfig);
                }
            }
        }

        //Updates DB with last connection info for an IMAP/email config
        public virtual void UpdateIncomingMailboxLastConnection(int id, bool success)
        {
            // The record is found by id alone with no client filter, and the UTC timestamp is
            // written whether or not the connection succeeded.
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            var incomingMail = GetIncomingMailbox(id, uof);
            if (incomingMail != null)
            {
                incomingMail.LastConnectionDate = DateTime.UtcNow;
                incomingMail.Connected = success;
                uof.SaveChanges();
            }
        }

        //Deletes an IMAP/email config
        public virtual void DeleteIncoming(int id, int? clientId = null)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // A clientId limits the delete to that client's record; with null any record with this
            // id is removed, and an unknown id does nothing.
            var incomingMail = GetIncomingMailbox(id, uof, clientId);
            if (incomingMail != null)
            {
                uof.IncomingMailConfigurations.Remove(incomingMail);
                uof.SaveChanges();
            }
        }

        //Returns an SMS config
        public virtual OutgoingSMSConfiguration GetOutgoingSMS(int id, IUnitOfWork uof = null, int? clientId = null)
        {
            // The caller's unit of work is used when given, so the result can be changed and saved
            // through it; a null clientId drops the client filter, and FirstOrDefault gives null
            // when nothing matches.
            return (uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString)).OutgoingSMSConfigurations
                .Where(osc => osc.Id == id && (clientId == null || osc.ClientId == clientId)).FirstOrDefault();
        }

        //Returns an SMS config by number
        public virtual OutgoingSMSConfiguration GetOutgoingSMSByNumber(string number, IUnitOfWork uof = null, int? clientId = null)
        {
            // Exact match on the stored number text; unlike FindOutgoingSMSByNumber, neither side
            // is reformatted.
            return (uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString)).OutgoingSMSConfigurations
                .Where(osc => osc.Number == number && (clientId == null || osc.ClientId == clientId)).FirstOrDefault();
        }

        //Returns an SMS config by number with string formatting
        public virtual OutgoingSMSConfiguration FindOutgoingSMSByNumber(string number)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // Only plus signs are removed from the input, so "+15551234567" is searched as
            // "15551234567"; the input gets no other cleanup.
            number = number.Replace("+", "");
            // ToArray loads every configuration of every client into memory so
            // Validator.StripPhone can run on each stored number before comparing; when several
            // stored numbers match, the first one wins.
            return uof.OutgoingSMSConfigurations.ToArray().Where(x => Validator.StripPhone(x.Number).Replace("+", "") == number).FirstOrDefault();
        }

        //Returns the SMS configs of a client
        public virtual List<OutgoingSMSConfiguration> GetOutgoingSMSConfigurationForClient(int clientId)
        {
            return EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString).OutgoingSMSConfigurations
                .Where(osc => osc.ClientId == clientId).ToList();
        }

        //Returns if a client has an active SMS config
        public bool ClientHasActiveOutgoingSMS(int clientId)
        {
            // Inactive configurations are ignored, so a client with none at all gets false.
            return
                EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString).OutgoingSMSConfigurations.Where(
                    osc => osc.ClientId == clientId && osc.Active).Any();
        }

        //Returns if a client has an SMS config with the same name
        public bool ClientHasDuplicateOutgoingSMS(int clientId, int? id, string name, IUnitOfWork uof = null)
        {
            // Pass id null when creating and the record's own id when updating, so a record is not
            // counted as its own duplicate; only names within the same client are compared,
            // written with OrdinalIgnoreCase.
            return
                (uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString)).OutgoingSMSConfigurations.Where(
                    osc => (id == null || osc.Id != id) && osc.ClientId == clientId && osc.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    .Any();
        }

        //The process of creating an SMS config
        public int CreateOutgoingSMS(int clientId, string number, string name, SMSProviderType provider, string authId, string authToken,
            bool active, string replyMessages, string testToNumber)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // The name check runs on this unit of work before the insert; a clash throws
            // DuplicateName and nothing is added. The number itself is not checked for duplicates.
            if (!ClientHasDuplicateOutgoingSMS(clientId, null, name, uof))
            {
                // The provider enum is stored as its byte value; authToken is required and
                // trimmed, while authId and testToNumber may be null and are trimmed only when
                // present.
                var newOutgoing = new OutgoingSMSConfiguration() { ClientId = clientId, Number = number, Name = name,
                    Account = (byte)provider, AuthenticationId = authId?.Trim(), AuthenticationToken = authToken.Trim(),
                    Active = active, ReplyMessages = replyMessages, TestToNumber = testToNumber?.Trim() };
                uof.OutgoingSMSConfigurations.Add(newOutgoing);
                uof.SaveChanges();
                // Id is read after SaveChanges, so it carries the value saved with the new row.
                return newOutgoing.Id;
            }

            throw new ApplicationException(ErrorMessages.DuplicateName);
        }

        //The process of updating an SMS config
        public virtual void UpdateOutgoingSMS(int id, int clientId, string number, string name, SMSProviderType provider, string authId,
            string authToken, bool active, string replyMessages, string testToNumber)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // Passing clientId means a record of another client is not found, and the method then
            // returns with no change and no error.
            var outgoingSMS = GetOutgoingSMS(id, uof, clientId);
            if (outgoingSMS != null)
            {
                // The record's own id is left out of the name check, so keeping the same name on
                // update does not throw.
                if (!ClientHasDuplicateOutgoingSMS(clientId, id, name, uof))
                {
                    outgoingSMS.Number = number;
                    outgoingSMS.Name = name;
                    outgoingSMS.Account = (byte)provider;
                    outgoingSMS.AuthenticationId = authId?.Trim();
                    outgoingSMS.AuthenticationToken = authToken.Trim();
                    outgoingSMS.Active = active;
                    outgoingSMS.ReplyMessages = replyMessages;
                    outgoingSMS.TestToNumber = testToNumber?.Trim();
                    uof.SaveChanges();
                }
                else
                {
                    throw new ApplicationException(ErrorMessages.DuplicateName);
                }
            }
        }

        //Updates DB with last connection info for an SMS config
        public virtual void UpdateOutgoingSMSLastConnection(int id, bool success, string message)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // Found by id only, with no client filter.
            var outgoingSMS = GetOutgoingSMS(id, uof);
            if (outgoingSMS != null)
            {
                outgoingSMS.LastConnectionDate = DateTime.UtcNow;
                // Success clears StatusMessage and failure stores the given message, so the field
                // holds only the latest error.
                outgoingSMS.StatusMessage = success ? null : message;
                uof.SaveChanges();
            }
        }

        //Deletes an SMS config
        public virtual void DeleteOutgoingSMS(int id, int? clientId = null)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            var outgoingSMS = GetOutgoingSMS(id, uof, clientId);
            if (outgoingSMS != null)
            {
                // The in-use check through the client's Distribute facade runs only when a
                // clientId is given; if it returns true the delete is refused with
                // SMSProviderNumberInUse. With clientId null the record is deleted without this
                // check.
                if (clientId != null && DataContext.Get((int)clientId).Distribute.VerifyOutgoingConfigurationInUse(outgoingSMS.Id, outgoingSMS.Number))
                {
                    throw new ApplicationException(ErrorMessages.SMSProviderNumberInUse);
                }

                uof.OutgoingSMSConfigurations.Remove(outgoingSMS);
                uof.SaveChanges();
            }
        }

        /// <summary>
        /// The predicate is an expression tree, so the filter becomes part of the database query;
        /// the projection turns the stored integer ExtractionStatus into the enum, and ToArray runs
        /// the query before returning, so callers get a finished array.
        /// </summary>
        private IEnumerable<MarketSightDatasetInfoDTO> GetMarketSightDatasets(System.Linq.Expressions.Expression<Func<MarketSightDataset, bool>> predicate)
        => DataContext.Config.GetEvsanoEntities().MarketSightDatasets.Where(predicate).Select(d => new MarketSightDatasetInfoDTO()
        {
            Id = d.Id,
            ClientId = d.ClientId,
            ItemId = d.ItemId,
            IsProject = d.IsProject,
            DatasetId = d.DatasetId,
            DatasetName = d.DatasetName,
            DatasetFolderPath = d.DatasetFolderPath,
            CreationDate = d.CreationDate,
            ExtractionStatus = (MarketSightSyncStatus)d.ExtractionStatus
        }).ToArray();

        /// <summary>
        /// The Pending and Processing lists differ only in the status value handed to the shared
        /// query.
        /// </summary>
        public IEnumerable<MarketSightDatasetInfoDTO> GetPendingMarketSightDatasets()
                => GetMarketSightDatasets(d => d.ExtractionStatus == (int)MarketSightSyncStatus.Pending);

        public IEnumerable<MarketSightDatasetInfoDTO> GetProcessingMarketSightDatasets()
                => GetMarketSightDatasets(d => d.ExtractionStatus == (int)MarketSightSyncStatus.Processing);

        public UserLogin GetMarketSightSSOUser(string authorizationCode)
        {
            IUnitOfWork evsanoContext = DataContext.Config.GetEvsanoEntities();
            // The code must match a stored token exactly; null is returned when no token matches,
            // when it has expired, or when no login has both the token's client id and user id.
            var ssoToken = evsanoContext.MarketSightSSOTokens.Where(t => t.Token == authorizationCode).FirstOrDefault();
            UserLogin userInfo = null;

            // Expiration is compared with UTC now using >=, so a token expiring this instant is
            // still accepted. Reading the user does not remove the token;
            // DeleteMarketSightSSOAuthorizationCode does that separately.
            if (ssoToken != null && ssoToken.Expiration >= DateTime.UtcNow)
            {
                userInfo = evsanoContext.UserLogins.Where(l => l.ClientId == ssoToken.ClientId && l.Id == ssoToken.UserId).FirstOrDefault();
            }

            return userInfo;
        }

        public void DeleteMarketSightSSOAuthorizationCode(string authorizationCode)
        {
            IUnitOfWork evsanoContext = DataContext.Config.GetEvsanoEntities();
            // The token is found by exact match and removed through the same unit of work that
            // saves the change.
            MarketSightSSOToken token = evsanoContext.MarketSightSSOTokens.Where(t => t.Token == authorizationCode).FirstOrDefault();

            evsanoContext.MarketSightSSOTokens.Remove(token);
            evsanoContext.SaveChanges();
        }

        public IEnumerable<VTS_RecurringTask> GetDistributionsRespondantStatusRefreshingTasks()
        {
            var evsanoEntities = DataContext.Config.GetEvsanoEntities();
            // The enum names are turned into strings before the query because status and
            // application are stored as text, and the query compares those columns against these
            // local values.
            var pendingTask = TaskStatus.Pending.ToString();
            var runningTask = TaskStatus.Running.ToString();
            var refreshDistributionStatus = TaskApplication.RefreshDistributionStatus.ToString();
            var autoRefreshDistributionStatus = TaskApplication.AutomaticRefreshDistributionStatus.ToString();

            // A task qualifies when it belongs to one of the two refresh applications and its
            // status is Pending, or its status is anything but Running and ExecuteOnNextSchedule
            // is true; a Running task with the flag set is skipped, a Pending one without it is
            // taken. Results are ordered by application, creation time, then TaskId.
            return evsanoEntities.VTS_RecurringTask.Where(recurringTask => (recurringTask.CurrentScheduleExecutionStatus == pendingTask || (recurringTask.CurrentScheduleExecutionStatus != runningTask && recurringTask.ExecuteOnNextSchedule.HasValue && recurringTask.ExecuteOnNextSchedule.Value == true)) && (recurringTask.TaskApplication == refreshDistributionStatus || recurringTask.TaskApplication == autoRefreshDistributionStatus)).OrderBy(recurringTask => recurringTask.TaskApplication).ThenBy(recurringTask => recurringTask.CreationDatetime).ThenBy(recurringTask => recurringTask.TaskId).ToArray();
        }

        public int CreateRecurringTask(int clientId, int surveyId, int taskId, TaskApplication taskApplication, string currentScheduleExecutionStatus, RecurrenceTypeEnum recurrenceType, bool executeOnNextSchedule = false)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // Enums are stored by name through ToString, matching how the refresh query compares
            // them; the status string is stored as given, TotalExecutionCount starts at 0 and the
            // creation time is UTC.
            VTS_RecurringTask recurringTask = new VTS_RecurringTask()
            {
                ClientId = clientId,
                SurveyId = surveyId,
                TaskId = taskId,
                TaskApplication = taskApplication.ToString(),
                CurrentScheduleExecutionStatus = currentScheduleExecutionStatus,
                RecurrenceType = recurrenceType.ToString(),
                ExecuteOnNextSchedule = executeOnNextSchedule,
                CreationDatetime = DateTime.UtcNow,
                TotalExecutionCount = 0
            };
            uof.VTS_RecurringTask.Add(recurringTask);
            uof.SaveChanges();

            return recurringTask.Id;
        }
        public List<VTS_RecurringTask> GetAllRecurringTaskForApplicationType(int taskId, int clientId, int surveyId, TaskApplication taskApplication)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            string taskType = taskApplication.ToString();
            // All four values must match, with the application compared by its enum name.
            return uof.VTS_RecurringTask.Where(rt => rt.TaskId == taskId && rt.SurveyId == surveyId && rt.ClientId == clientId && rt.TaskApplication == taskType).ToList();
        }

        public VTS_RecurringTask GetRecurringTaskById(int id, IUnitOfWork uof = null, int? clientId = null)
        {
            // A null clientId drops the client filter; the optional unit of work lets
            // UpdateRecurringTaskStatusById change the returned entity and save it through the
            // same object.
            return (uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString)).VTS_RecurringTask
                .Where(rt => rt.Id == id & (clientId == null || rt.ClientId == clientId)).FirstOrDefault();
        }

        public void UpdateRecurringTaskStatusById(int id, string currentStatus, string message, bool incrementTaskTotalExecutionCount, bool updateExecutionDate, bool executeOnNextSchedule = false)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            var recurringTask = GetRecurringTaskById(id, uof);
            if (recurringTask != null)
            {
                // The count rises by one only when asked, e.g. 4 becomes 5.
                if (incrementTaskTotalExecutionCount)
                {
                    recurringTask.TotalExecutionCount++;
                }

                recurringTask.CurrentScheduleExecutionStatus = currentStatus;
                // executeOnNextSchedule defaults to false, so any call that omits it clears the
                // flag that can make a task selectable by
                // GetDistributionsRespondantStatusRefreshingTasks.
                recurringTask.ExecuteOnNextSchedule = executeOnNextSchedule;
                if (updateExecutionDate)
                {
                    recurringTask.LastExecutionDatetime = DateTime.UtcNow;
                }
                // Message is always overwritten, so passing null clears the previous one.
                recurringTask.Message = message;

                uof.SaveChanges();
            }
        }

        /// <summary>
        /// Runs sp_getapplock on the caller's connection and transaction and returns its return
        /// code: non-negative means granted, negative means not granted. With the default owner
        /// "Transaction" the lock lasts until that transaction ends, so an open transaction is
        /// needed; the default timeout of -1 waits without limit.
        /// </summary>
        public int GetAppLock(SqlConnection connection, SqlTransaction transaction,
            string resource, string lockMode, string lockOwner = "Transaction", int lockTimeout = -1, string dbPrincipal = "public")
        {
            var sql = @"
DECLARE @RC int;
EXEC @RC = sp_getapplock @Resource, @LockMode, @LockOwner, @LockTimeout, @DbPrincipal;
SELECT @RC;
";
            using (var command = new SqlCommand(sql, connection, transaction))
            {
                // Each argument goes in as a typed parameter instead of being built into the SQL
                // text.
                command.Parameters.Add("@Resource", System.Data.SqlDbType.NVarChar, 255).Value = resource;
                command.Parameters.Add("@LockMode", System.Data.SqlDbType.VarChar, 32).Value = lockMode;
                command.Parameters.Add("@LockOwner", System.Data.SqlDbType.VarChar, 32).Value = lockOwner;
                command.Parameters.Add("@LockTimeout", System.Data.SqlDbType.Int).Value = lockTimeout;
                command.Parameters.Add("@DbPrincipal", System.Data.SqlDbType.NVarChar, 128).Value = dbPrincipal;

                // The final SELECT returns the procedure's result as the single scalar, which is
                // cast straight to int.
                return (int)command.ExecuteScalar();
            }

        }

        public ServiceStatus GetServiceStatus(string serviceName)
        {
            // Manually_Killed is returned when no row has this name or no row's LastActivity is
            // recent.
            ServiceStatus status = ServiceStatus.Manually_Killed;
            using (SqlConnection conn = DataContext.Config.CreateNewEvsanoConnection())
            {
                using (SqlCommand command = new SqlCommand("SELECT [LastActivity] FROM [ServiceMonitoring] WHERE [Name] = @name", conn))
                {
                    command.Parameters.AddWithValue("name", serviceName);
                    conn.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // LastActivity must fall within the last six minutes against UTC now:
                            // at 12:00 UTC a value of 11:55 gives OK, while 11:53 keeps the
                            // default. If several rows share the name, one recent row is enough.
                            if (reader.GetDateTime(0) > DateTime.UtcNow.AddMinutes(-6))
                            {
                                status = ServiceStatus.OK;
                            }
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Holder for the operation, reporting and panel DatabaseServer entries.
        /// </summary>
        public class ServersInfo
        {
            public DatabaseServer OperationServer { get; set; }
            public DatabaseServer ReportingServer { get; set; }
            public DatabaseServer PanelServer { get; set; }
        }

        public virtual void CreateSurveyChangeLog(string connectionString, int surveyId, int userId,
            DateTime eventTime, ClientDatabase.ChangeLogEventType eventType, ClientDatabase.ChangeLogObjectType objectType, int objectId,
            string name, string description)
        {
            // The write runs later on DataContext.TheadPool, so the method returns before the log
            // row exists; all arguments are captured by the closure.
            Action action = () =>
            {
                try
                {
                    // Uses the caller's connection string, not the unit of work, so the procedure
                    // runs in whichever database the caller names.
                    using (SqlConnection con = new SqlConnection(connectionString))
                    {
                        using (SqlCommand cmd = new SqlCommand("[VX_sp_CreateSurveyChangeLog]", con))
                        {
                            con.Open();
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd.Parameters.Add(new SqlParameter("@iSurveyId", surveyId));
                            cmd.Parameters.Add(new SqlParameter("@iUserId", userId));
                            cmd.Parameters.Add(new SqlParameter("@dtEventTime", eventTime));
                            // Both enum values are sent as bytes.
                            cmd.Parameters.Add(new SqlParameter("@iEventType", (byte)eventType));
                            cmd.Parameters.Add(new SqlParameter("@iObjectType", (byte)objectType));
                            cmd.Parameters.Add(new SqlParameter("@iObjectId", objectId));
                            cmd.Parameters.Add(new SqlParameter("@vcObjectName", name));
                            cmd.Parameters.Add(new SqlParameter("@vcDescription", description));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception) { }
            };
            DataContext.TheadPool.Submit(action);
        }
    }
}
