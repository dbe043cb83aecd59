/*
 * Reads and updates user login rows, login tokens, and system reference data such as system
 * variables, time zones, languages, and mail server settings. Methods that touch storage get an
 * entity context by calling DataContext.Config.GetEvsanoEntities() inside the method and save
 * before they return, except UpdateIncomingMailConfigurationStatus, which calls a stored procedure
 * over its own SqlConnection. The user-update and MFA methods find a UserLogin by both user id and
 * client id, and return quietly when no row matches. Login tokens use a selector and validator
 * pair: CreateUserToken saves only a hash of the validator, and ValidateUserToken hashes the bytes
 * the caller sends back and compares the two. Outgoing mail lookup for a client falls back in a
 * fixed order until it finds an active configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

using Evsano.Framework;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.Framework.Security;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Torrira.Diagnostic;
using Torrira.Util;

namespace Evsano.Data.Facades {
    /// <summary>
    /// Facade class for system-based entities and functions
    /// </summary>
    public partial class SystemFacade {

        #region User
        /// <summary>
        /// Update a user's activation status
        /// </summary>
        /// <param name="clientId">account client Id</param>
        /// <param name="userId">account Id</param>
        /// <param name="active">active state</param>
        public virtual void UpdateUserStatus(int clientId, int userId, bool active) {
            // The row must match both Id and ClientId, so a user id from another client is not
            // changed; when nothing matches, nothing is saved.
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin user = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (user == null) return;
            user.Active = active;
            db.SaveChanges();
        }

        /// <summary>
        /// Update user's command center related fields
        /// </summary>
        /// <param name="clientId">account client Id</param>
        /// <param name="userId">account Id</param>
        /// <param name="externalId">LoginId</param>
        /// <param name="userName">Username</param>
        public void UpdateUserExternalId(int clientId, int userId, int externalId, string userName) {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin user = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (user == null) return;

            // The external id is always written. Only a null, empty or whitespace userName leaves
            // the stored UserName as it was.
            user.CommandCenterUserId = externalId;
            if (!string.IsNullOrWhiteSpace(userName)) user.UserName = userName;
            db.SaveChanges();
        }

        /// <summary>
        /// Creates a one-time code, stores it with a UTC timestamp on the user's row, and returns
        /// the plain code to the caller. Returns null when no user matches userId within clientId.
        /// </summary>
        public string GenerateUserMfaCode(int userId, int clientId) {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin user = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (user == null) return null;

            // Asks for 6 characters from the digits 0-9. A code such as 042917 keeps its leading
            // zero only while it is handled as a string.
            string code = Helper.GenerateRandomSequence(6, "0123456789");
            // The client setting defaults to false, so a client without this toggle takes the
            // encrypted branch.
            bool isExternalAuthEnabled = DataContext.Current.Configuration.GetClientSetting(API.Enums.Security.FeatureToggleKey.IsLoginHandledByExternalProvider.ToString(), false);

            // With the toggle on, the code is stored as generated; otherwise the output of
            // Encrypter.Encrypt is stored. Any check that reads MfaCode back must use the same
            // toggle to know which form it holds.
            if (isExternalAuthEnabled) {
                user.MfaCode = code;
            }
            else {
                user.MfaCode = Torrira.Util.Encrypter.Encrypt(code);
            }

            // The timestamp is UTC, so any age check against it must also use UTC.
            user.MfaCodeGenerationTime = DateTime.UtcNow;
            db.SaveChanges();
            return code;
        }

        /// <summary>
        /// Clears the code and its timestamp together, leaving the row as if no code had been
        /// issued. A user and client pair that does not match is ignored.
        /// </summary>
        public void RemoveMfaCode(int userId, int clientId) {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin user = db.UserLogins.FirstOrDefault(x => x.Id == userId && x.ClientId == clientId);
            if (user == null) return;

            user.MfaCode = null;
            user.MfaCodeGenerationTime = null;
            db.SaveChanges();
        }
        #endregion

        #region User Token
        /// <summary>
        /// Issues a selector and validator pair for userId. The selector is a random Guid stored as
        /// is for lookup. The validator is the salt from SecureHashing.GenerateSalt(64), returned
        /// to the caller, while the database keeps only its hash. ValidateUserToken compares
        /// expirationDate with DateTime.UtcNow, so it should be given in UTC.
        /// </summary>
        public UserTokenDTO CreateUserToken(int userId, DateTime expirationDate) {
            // generate a random token
            Guid selector = Guid.NewGuid();

            // generate a salt token
            byte[] salt = SecureHashing.GenerateSalt(64);

            // hash the salt
            byte[] encodedValidator = SecureHashing.HashWithSHA512(salt);

            // save encrypted token with it's expiration date in database
            Model.EvsanoDatabase.UserToken userToken = new Model.EvsanoDatabase.UserToken {
                Selector = selector,
                ValidatorHash = encodedValidator,
                UserLoginId = userId,
                ExpirationDate = expirationDate
            };

            // The row is saved before the DTO is built, so if SaveChanges throws, no token reaches
            // the caller.
            var db = DataContext.Config.GetEvsanoEntities();
            db.UserTokens.Add(userToken);
            db.SaveChanges();

            // Validator carries the unhashed salt. The database holds only ValidatorHash, so a
            // lost DTO cannot be rebuilt from stored data.
            return new UserTokenDTO {
                Selector = selector,
                Validator = salt,
                UserId = userId,
                ExpirationDate = expirationDate
            };
        }

        /// <summary>
        /// Validate incoming data from url with token on database
        /// </summary>
        /// <param name="selector"></param>
        /// <param name="validator"></param>
        /// <param name="userId"></param>
        public bool ValidateUserToken(Guid selector, byte[] validator, int userId) {
            //retrieve user token based of the selector
            var db = DataContext.Config.GetEvsanoEntities();
            // The lookup uses the selector alone. Expiry, user id and validator are checked only
            // after a row is found, and an unknown selector returns false.
            Model.EvsanoDatabase.UserToken oldUserToken = db.UserTokens.FirstOrDefault(x => x.Selector == selector);

            if (oldUserToken == null)
                return false;

            //compare expiration date
            if (oldUserToken.ExpirationDate <= DateTime.UtcNow) {
                // remove expired token
                db.UserTokens.Remove(oldUserToken);
                // An expired token is deleted on the first lookup after it expires, before the
                // user id is compared. A request with the wrong userId still removes it.
                db.SaveChanges();
                return false;
            }

            //check userId
            if (oldUserToken.UserLoginId != userId)
                return false;

            // The incoming validator is hashed the same way CreateUserToken hashed the salt, so a
            // genuine token gives equal arrays; SequenceEqual also returns false when the lengths
            // differ. A successful check does not delete the token, so it stays usable until
            // ExpirationDate.
            byte[] hashedValidator = SecureHashing.HashWithSHA512(validator);

            //compare hash
            return oldUserToken.ValidatorHash.SequenceEqual(hashedValidator);
        }
        #endregion

        #region Api Authentication

        /// <summary>
        /// Put a password reset token in the database for the specified account
        /// </summary>
        /// <param name="email"></param>
        /// <param name="isMultiMode"></param>
        /// <returns></returns>
        public bool PutResetToken(string email, string token, bool isMultiMode = false) {
            // With isMultiMode the email argument is matched against Email; otherwise it is
            // matched against UserName. Only the first match is updated, and any earlier
            // ResetToken on that account is overwritten.
            IUnitOfWork database = DataContext.Config.GetEvsanoEntities();
            UserLogin account = isMultiMode ? database.UserLogins.Where(x => x.Email == email).FirstOrDefault() : database.UserLogins.Where(x => x.UserName == email).FirstOrDefault();
            if (account != null) {
                account.ResetToken = token;
                database.SaveChanges();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reset a user's password
        /// </summary>
        /// <param name="accountEmail">The user's email address</param>
        /// <param name="token">The reset token</param>
        /// <param name="newPassword">The new password</param>
        public bool ResetPassword(string accountEmail, string token, string newPassword) {
            var db = DataContext.Config.GetEvsanoEntities();
            // Matching always uses UserName and ResetToken. An account that PutResetToken found by
            // Email in multi mode is found here only if its UserName equals accountEmail.
            UserLogin account = db.UserLogins.Where(x => x.UserName == accountEmail && x.ResetToken == token).FirstOrDefault();
            if (account != null) {
                // newPassword is stored exactly as passed in. The lockout flag, the attempt
                // counter and the forced-change flag are cleared in the same save.
                account.Password = newPassword;
                account.MustChangePassword = false;
                account.Locked = false;
                account.LoginAttempts = 0;
                db.SaveChanges();
            }
            return account != null;
        }

        #endregion Api Authentication

        #region Change Log
        /// <summary>
        /// Appends an entry in surveydatabase.ChangeLog table 
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="clientId"></param>
        /// <param name="userId"></param>
        /// <param name="eventType"></param>
        /// <param name="objectType"></param>
        /// <param name="objectId"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        public void AppendChangeLogWithDescription(int surveyId, int clientId, int userId, ChangeLogEventType eventType, ChangeLogObjectType objectType, int objectId, string name, string description) {
            // The event time is taken here in UTC, and the client's own database connection string
            // is resolved from clientId before CreateSurveyChangeLog writes the entry.
            DateTime eventTime = DateTime.UtcNow;
            string clientConnectionString = DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S, null);

            CreateSurveyChangeLog(clientConnectionString, surveyId, userId, eventTime, eventType, objectType, objectId, name, description);
        }

        #endregion Change Log

        #region Variable Management 

        /// <summary>
        /// Get a list of system variables
        /// </summary>
        public SystemVariableDTO[] GetSystemVariables() {
            // The list is built into the systemVariables field on the first call and reused after
            // that. ToArray gives each caller a new array, but the variable objects in it are the
            // same instances each time, so changing one affects later callers.
            return (systemVariables ?? (systemVariables = new List<SystemVariableDTO>
                {
                    new SystemVariableRecordNo(),
                    new SystemVariableEmail(),
                    new SystemVariablePhone(),
                    new SystemVariableTimeZone(),
                    new SystemVariableManualDialing(),
                    new SystemVariableCallBackDate(),
                    new SystemVariablePIN(),
                    new SystemVariableProjectName(),
                    new SystemVariableLanguage(),
                    new SystemVariablePanelistId(),
                    new SystemVariableLastCallDate(),
                    new SystemVariableLastCallWeekDay(),
                    new SystemVariableLastCallStartTime(),
                    new SystemVariableCallDurationInSeconds(),
                    new SystemVariableCallDurationInMinutes(),
                    new SystemVariableLastQuestionFilled(),
                    new SystemVariableCallCount(),
                    new SystemVariableLastCallResult(),
                    new SystemVariableStatusQuota(),
                    new SystemVariableRecordLineNumber(),
                    new SystemVariableProjectUrl(),
                    new SystemVariableProjectUrlParams(),
                    new SystemVariableWaveNo(),
                    new SystemVariableTotalDuration(),
                    new SystemVariableUnsubscribeUrl(),
                    new SystemVariableUnsubscribeUrlParams(),
                    new SystemVariableDevice(),
                    new SystemVariableDeviceOS(),
                    new SystemVariableDeviceVersion(),
                    new SystemVariableDeviceBrowser(),
                    new SystemVariableDeviceBrowserVersion(),
                    new SystemVariableGeoLocation(),
                    new SystemVariableOfflineUser(),
                    new SystemVariableAppointmentDate(),
                    new SystemVariableSurveyLink(),
                    new SystemVariableAccessExpiration()
                })).ToArray();
        }

        /// <summary>
        /// Finds a system variable by either form of its name, ignoring case under the current
        /// culture. Returns null when nothing matches.
        /// </summary>
        public SystemVariableDTO GetSystemVariable(string name) {
            var variables = GetSystemVariables();
            // A name starting with $ is compared only with DollarName. Without the $, input abc
            // accepts a DollarName of $abc or a ShortName of abc, and the first match in list
            // order wins. A null name throws at StartsWith.
            if (name.StartsWith("$")) {
                return variables.FirstOrDefault(v => string.Equals(v.DollarName, name, StringComparison.CurrentCultureIgnoreCase));
            }
            return variables.FirstOrDefault(v => string.Equals(v.DollarName, "$" + name, StringComparison.CurrentCultureIgnoreCase) || string.Equals(v.ShortName, name, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Get an array of personal information system variable names
        /// </summary>
        public IEnumerable<string> GetSystemPersonalInformationVariables() {
            // The filter is deferred, so the cached list is read when the result is enumerated.
            // The result holds the Name property, not DollarName or ShortName.
            return GetSystemVariables().Where(variable => variable.IsPII)
                                       .Select(variable => variable.Name);
        }

        #endregion Variable Management

        #region TimeZone management

        /// <summary>
        /// Return all TimeZones in the system
        /// </summary>
        public virtual DataTable GetTimeZones() {

            // Create a table to store the zones
            var timeZoneTable = new DataTable();
            // The columns are created without a type, so they default to string. Name holds
            // StandardName and TimeZoneLabel holds DisplayName.
            timeZoneTable.Columns.Add("Id");
            timeZoneTable.Columns.Add("Name");
            timeZoneTable.Columns.Add("TimeZoneLabel");
            timeZoneTable.TableName = "TimeZones";

            //Convert the collection of time zones to a table
            foreach (System.TimeZoneInfo timeZone in System.TimeZoneInfo.GetSystemTimeZones()) {
                // The row is added to the table before its cells are filled. The values still land
                // in the table because it is the same row object.
                var newRow = timeZoneTable.NewRow();
                timeZoneTable.Rows.Add(newRow);
                newRow["Id"] = timeZone.Id;
                newRow["Name"] = timeZone.StandardName;
                newRow["TimeZoneLabel"] = timeZone.DisplayName;
            }
            // AcceptChanges marks each added row as unchanged, so callers get a table with no
            // pending inserts.
            timeZoneTable.AcceptChanges();
            return timeZoneTable;
        }

        /// <summary>
        /// Check if a timezone string is valid
        /// </summary>
        /// <param name="timeZone"></param>
        public virtual bool IsValidTimeZone(string timeZone) {
            // Compares against StandardName, not Id. A value from the Name column of GetTimeZones
            // passes, while an Id passes only where it equals a StandardName. A null argument
            // returns false.
            return
                System.TimeZoneInfo.GetSystemTimeZones()
                    .ToArray()
                    .Any(l => l.StandardName.Equals(timeZone, StringComparison.InvariantCultureIgnoreCase));
        }

        #endregion TimeZone management

        #region Language

        /// <summary>
        /// Return a collection of language codes supported by the system
        /// </summary>
        public virtual List<string> GetSupportedLanguageCodes() {
            // AsEnumerable loads every language row before the IsActive filter runs. Codes are
            // lowercased, so callers should compare in lowercase or ignore case.
            return
                DataContext.Config.GetEvsanoEntities().Languages.AsEnumerable().Where(l => l.IsActive)
                    .Select(l => l.LanguageCode.ToLower())
                    .ToList();
        }

        /// <summary>
        /// Return all supported UI languages
        /// </summary>
        public virtual IEnumerable<Language> GetSupportedUILanguages() {
            // Only active languages are returned for the UI.
            return DataContext.Config.GetEvsanoEntities().Languages.AsEnumerable().Where(l => l.IsActive).ToArray();
        }

        /// <summary>
        /// Return all supported survey languages
        /// </summary>
        public virtual IEnumerable<Language> GetSupportedSurveyLanguages() {
            // Returns every language row, active or not. Select(l => l) changes nothing; ToArray
            // only copies the rows into an array.
            return DataContext.Config.GetEvsanoEntities().Languages.AsEnumerable().Select(l => l).ToArray();
        }

        /// <summary>
        /// Returns true if the language provided is supported by the system
        /// </summary>
        /// <param name="language"></param>
        public virtual bool IsValidLanguage(string language) {
            // Uses the survey list, so an inactive language code still counts as valid. The
            // comparison ignores case, so a code that differs only in letter case matches.
            return
                this.GetSupportedSurveyLanguages()
                    .Any(l => l.LanguageCode.Equals(language, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Returns the LanguageNameNative property for the language provided
        /// </summary>
        /// <param name="language"></param>
        public virtual string GetLanguageNameNative(string language) {
            // Returns null when no row has that language code.
            return
                DataContext.Config.GetEvsanoEntities().Languages.Where(l => l.LanguageCode == language)
                    .Select(l => l.LanguageNameNative)
                    .FirstOrDefault();
        }

        #endregion Language

        #region Incoming Mail

        /// <summary>
        /// Returns the configuration with that Id, whether active or not, or null when none exists.
        /// </summary>
        public IncomingMailConfiguration GetIncomingMailConfiguration(int mailConfigurationId) {
            Logger.Trace("GetIncomingMailConfiguration Id={0}", mailConfigurationId);
            return
                DataContext.Config.GetEvsanoEntities()
                    .IncomingMailConfigurations.Where(configuration => configuration.Id == mailConfigurationId)
                    .FirstOrDefault();
        }

        /// <summary>
        /// A null clientId returns the active configurations of all clients; otherwise only that
        /// client's. Results are sorted by InboxEmail and materialized before return.
        /// </summary>
        public IEnumerable<IncomingMailConfiguration> GetActiveIncomingMailConfigurations(int? clientId = null) {
            return
                DataContext.Config.GetEvsanoEntities()
                    .IncomingMailConfigurations.Where(
                        configuration => configuration.Active && (!clientId.HasValue || configuration.ClientId == clientId.Value))
                    .OrderBy(configuration => configuration.InboxEmail)
                    .ToArray();
        }

        /// <summary>
        /// Records the status with no message, which the three-argument overload sends as DBNull.
        /// </summary>
        public void UpdateIncomingMailConfigurationStatus(int configId, bool connected) {
            this.UpdateIncomingMailConfigurationStatus(configId, connected, null);
        }

        /// <summary>
        /// Writes the connection status through a stored procedure. Any exception, from opening the
        /// connection to running the command, is caught and logged as a warning, so the caller is
        /// not told whether the update happened.
        /// </summary>
        public void UpdateIncomingMailConfigurationStatus(int configId, bool connected, string message) {
            try {
                using (SqlConnection connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString)) {
                    using (SqlCommand command = new SqlCommand("[VEM_sp_UpdateIncomingMailConfigurationStatus]", connection)) {
                        connection.Open();

                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@iMailConfigId", configId);
                        // The connected flag is sent as the integer 1 or 0.
                        command.Parameters.AddWithValue("@bStatus", connected ? 1 : 0);
                        // A null message and an empty message are both sent as DBNull.
                        if (string.IsNullOrEmpty(message)) {
                            command.Parameters.AddWithValue("@nvcMessage", DBNull.Value);
                        }
                        else {
                            command.Parameters.AddWithValue("@nvcMessage", message);
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex) {
                Logger.Warning(ex.Message);
            }
        }

        #endregion Incoming Mail

        #region Outgoing Mail

        /// <summary>
        /// Picks the system-wide notification server: active rows with no ClientId, newest
        /// CreationDate first. Returns null when none is active.
        /// </summary>
        public OutgoingMailConfiguration GetOutgoingMailConfigurationForNotification() {
            Logger.Trace();
            var config =
                DataContext.Config.GetEvsanoEntities()
                    .OutgoingMailConfigurations.Where(c => c.ClientId == null && c.Active)
                    .OrderByDescending(c => c.CreationDate)
                    .FirstOrDefault();

            if (config == null) {
                Logger.Debug("No active notifications mail configuration found");
                return null;
            }
            
            // All listed fields of the chosen configuration are joined into one debug message
            // before it is returned.
            Logger.Debug(
                "Active notifications mail configuration found; " +
                "name: " + config.DisplayName + ", " +
                $"serverType: {config.ServerType}, " +
                "serverAddress: " + config.ServerAddress + ", " +
                $"serverPort: {config.ServerPort}, " +
                $"useSSL: {config.UseSSL}, " +
                "username: " + config.Username + ", " +
                $"connected: {config.Connected}, " +
                "statusMessage: " + config.StatusMessage + ", " +
                $"lastConnectionDate: {config.LastConnectionDate}, " +
                $"createdBy: {config.CreatedBy}, " +
                $"creationDate: {config.CreationDate}, " +
                $"modifiedBy: {config.ModifiedBy}, " +
                $"modificationDate: {config.ModificationDate}");

            return config;
        }

        /// <summary>
        /// Chooses a client's outgoing server from that client's active rows, in order: the
        /// requested outgoingMailConfigurationId if given and found, then the row flagged
        /// DefaultConfiguration, then the oldest by CreationDate. Returns null only when the client
        /// has no active configuration.
        /// </summary>
        public OutgoingMailConfiguration GetOutgoingMailConfigurationForClient(int clientId, int? outgoingMailConfigurationId = null) {
            Logger.Trace();
            var query = DataContext.Config.GetEvsanoEntities().OutgoingMailConfigurations.Where(c => c.ClientId == clientId && c.Active);
            OutgoingMailConfiguration config;

            // An id that is missing, inactive or owned by another client is not an error. It is
            // logged and the lookup falls through to the default row.
            if (outgoingMailConfigurationId.HasValue) {
                config = query.FirstOrDefault(c => c.Id == outgoingMailConfigurationId);
                if (config != null) {
                    Logger.Debug(
                        "Mail configuration found; " +
                        $"clientId: {clientId}, " +
                        "name: " + config.DisplayName + ", " +
                        $"serverType: {config.ServerType}, " +
                        "serverAddress: " + config.ServerAddress + ", " +
                        $"serverPort: {config.ServerPort}, " +
                        $"useSSL: {config.UseSSL}, " +
                        "username: " + config.Username + ", " +
                        $"connected: {config.Connected}, " +
                        "statusMessage: " + config.StatusMessage + ", " +
                        $"lastConnectionDate: {config.LastConnectionDate}, " +
                        $"createdBy: {config.CreatedBy}, " +
                        $"creationDate: {config.CreationDate}, " +
                        $"modifiedBy: {config.ModifiedBy}, " +
                        $"modificationDate: {config.ModificationDate}",
                        config.Id);

                    return config;
                }
                else {
                    Logger.Debug("No mail configuration found", outgoingMailConfigurationId);
                }
            }

            // No ordering is applied here, so if several rows have DefaultConfiguration set,
            // whichever the query returns first is used.
            config = query.FirstOrDefault(c => c.DefaultConfiguration);
            if (config != null) {
                Logger.Debug(
                    "Default client mail configuration found; " +
                    $"clientId: {clientId}, " +
                    "name: " + config.DisplayName + ", " +
                    $"serverType: {config.ServerType}, " +
                    "serverAddress: " + config.ServerAddress + ", " +
                    $"serverPort: {config.ServerPort}, " +
                    $"useSSL: {config.UseSSL}, " +
                    "username: " + config.Username + ", " +
                    $"connected: {config.Connected}, " +
                    "statusMessage: " + config.StatusMessage + ", " +
                    $"lastConnectionDate: {config.LastConnectionDate}, " +
                    $"createdBy: {config.CreatedBy}, " +
                    $"creationDate: {config.CreationDate}, " +
                    $"modifiedBy: {config.ModifiedBy}, " +
                    $"modificationDate: {config.ModificationDate}",
                    config.Id);

                return config;
            }
            Logger.Debug("No default client mail configuration found", clientId);

            // Last resort: the earliest-created active row. Of two rows created a month apart, the
            // older one is returned.
            config = query.OrderBy(c => c.CreationDate).FirstOrDefault();
            if (config == null) {
                Logger.Debug("No active client mail configuration found", clientId);
                return null;
            }

            Logger.Debug(
                "Active client mail configuration found; " +
                $"clientId: {clientId}, " +
                "name: " + config.DisplayName + ", " +
                $"serverType: {config.ServerType}, " +
                "serverAddress: " + config.ServerAddress + ", " +
                $"serverPort: {config.ServerPort}, " +
                $"useSSL: {config.UseSSL}, " +
                "username: " + config.Username + ", " +
                $"connected: {config.Connected}, " +
                "statusMessage: " + config.StatusMessage + ", " +
                $"lastConnectionDate: {config.LastConnectionDate}, " +
                $"createdBy: {config.CreatedBy}, " +
                $"creationDate: {config.CreationDate}, " +
                $"modifiedBy: {config.ModifiedBy}, " +
                $"modificationDate: {config.ModificationDate}",
                config.Id);

            return config;
        }

        #endregion Outgoing Mail
    }

}
