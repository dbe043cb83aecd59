/*
 * Builds an audit trail of entity changes in a client database and reads it back. Entity Framework
 * change-tracker entries that are added, deleted or modified, and whose entity implements
 * IAuditable, become AuditLogDTO rows. Created and deleted entities get one row each, and updates
 * get one row per changed property. Create rows get their JSON snapshot and a re-read RecordId
 * only in SetAuditLogValuesAfterCreation, so the flow is GetModifiedEntries, then
 * GetAuditLogsByEntity, then SetAuditLogValuesAfterCreation, then SaveAuditLogs. The static
 * GetAuditLogs and ExportAuditLogs read stored rows through A4S_sp_GetAuditLogs, for a paged grid
 * or a CSV file.
 */
using Evsano.API;
using Evsano.API.Admin;
using Evsano.API.DTO;
using Evsano.API.Interfaces;
using Evsano.API.Interfaces.Facades;
using Evsano.API.Settings;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using Newtonsoft.Json;
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Web;
using Torrira.A4Panel.Core;
using Torrira.Diagnostic;
using Torrira.SurveyEngine;
using Torrira.SurveyEngine.Parser;
using Torrira.Util;
using SearchOption = System.IO.SearchOption;
using IUnitOfWork = Evsano.Model.Client.IUnitOfWork;
using EFUnitOfWork = Evsano.Model.Client.EFUnitOfWork;

namespace Evsano.Data.Facades
{
    public class AuditLogsFacade : IAuditLogsFacade
    {
        protected DataContext Context { get; }
        protected IUnitOfWork UnitOfWork { get; }
        /// <summary>
        /// Both are read from the context on every access, so they reflect whatever client and user
        /// the context holds when a save runs.
        /// </summary>
        protected int ClientId => Context.ClientId;
        protected int UserId => Context.UserId;

        public AuditLogsFacade(DataContext context, IUnitOfWork unitOfwork)
        {
            Context = context;
            UnitOfWork = unitOfwork;
        }



        /// <summary>
        /// Runs the paging procedure and maps its first result set to AuditLogDTO rows in the order
        /// returned. Search text is sent only when the grid flags a search; otherwise an empty
        /// string is sent. DataTableHelper supplies the filter, sort and start/end indexes, so the
        /// procedure does the paging.
        /// </summary>
        public static DataTableResultDTO GetAuditLogs(int clientId, DataTableParamsDTO tableParams)
        {
            var logs = new List<AuditLogDTO>();
            var additionalData = new Dictionary<string, object>();
            var results = new DataTableResultDTO<AuditLogDTO> { Echo = tableParams.Echo };

            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(clientId)))
            using (var cmd = new SqlCommand("A4S_sp_GetAuditLogs", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@search", search);
                cmd.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                cmd.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(tableParams));
                cmd.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                cmd.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                conn.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    // Ordinals are resolved once, before the loop. GetOrdinal throws if the
                    // procedure stops returning any of these column names.
                    int idOrdinal = reader.GetOrdinal("Id");
                    int dateOrdinal = reader.GetOrdinal("Date");
                    int userIdOrdinal = reader.GetOrdinal("UserId");
                    int userNameOrdinal = reader.GetOrdinal("UserName");
                    int actionOrdinal = reader.GetOrdinal("Action");
                    int areaOrdinal = reader.GetOrdinal("Area");
                    int recordIdOrdinal = reader.GetOrdinal("RecordId");
                    int propertyOrdinal = reader.GetOrdinal("Property");
                    int previousValueOrdinal = reader.GetOrdinal("PreviousValue");
                    int currentValueOrdinal = reader.GetOrdinal("CurrentValue");

                    while (reader.Read())
                    {
                        AuditLogDTO log = new AuditLogDTO();
                        log.Id = reader.SafeRead<int>(idOrdinal);
                        log.Date = reader.SafeRead<DateTime>(dateOrdinal);
                        log.UserId = reader.SafeRead<int?>(userIdOrdinal);
                        log.UserName = reader.SafeRead<string>(userNameOrdinal);
                        // Action is read as a tinyint and cast straight to the enum, so a byte
                        // with no matching AuditLogAction member still casts without error.
                        log.Action = (AuditLogAction)reader.SafeRead<byte>(actionOrdinal);
                        log.Area = reader.SafeRead<string>(areaOrdinal);
                        log.RecordId = reader.SafeRead<string>(recordIdOrdinal);
                        log.Property = reader.SafeRead<string>(propertyOrdinal);
                        log.PreviousValue = reader.SafeRead<string>(previousValueOrdinal);
                        log.CurrentValue = reader.SafeRead<string>(currentValueOrdinal);

                        logs.Add(log);
                    }
                    results.Data = logs;

                    // Every later result set is flattened into one dictionary keyed by column
                    // name, across all of its rows. A column name seen twice makes Dictionary.Add
                    // throw. AdditionalData is set only when at least one extra result set exists.
                    while (reader.NextResult())
                    {
                        while (reader.Read())
                        {
                            for (int i = 0; i < reader.FieldCount; ++i)
                            {
                                additionalData.Add(reader.GetName(i), reader.GetValue(i));
                            }
                        }

                        results.AdditionalData = additionalData;
                    }

                    // Totals are unboxed as int, so the procedure must return them as SQL int.
                    // Example: an extra set with TotalRecords 250 and no TotalDisplayedRecords
                    // yields 250 for both.
                    if (additionalData.TryGetValue("TotalRecords", out object totalRecords))
                    {
                        results.TotalRecords = (int)totalRecords;
                    }

                    results.TotalDisplayedRecords = additionalData.TryGetValue("TotalDisplayedRecords", out object totalDisplayRecords) ? (int)totalDisplayRecords : results.TotalRecords;
                }
            }

            return results;
        }


        /// <summary>
        /// Streams the same procedure's output into a CSV file in the configured temp folder, using
        /// the grid's filter, sort and index range. The file name is fixed, and FileMode.Create
        /// overwrites an earlier export at that path. Only the file name is returned, not the full
        /// path.
        /// </summary>
        public static string ExportAuditLogs(int clientId, DataTableParamsDTO paramsDto)
        {
            string uid = "AuditLogs.csv";
            var filePath = Path.Combine(ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira"), uid);
            var filestream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            var writer = new StreamWriter(filestream, Encoding.UTF8);
            //write header and rows bypassing memory (loading all answers in memory can lead to a memory overflow)
            try
            {
                using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(clientId)))
                using (var cmd = new SqlCommand("A4S_sp_GetAuditLogs", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Uses the configurable long-operation timeout, 900 seconds unless configured,
                    // instead of the default timeout that GetAuditLogs keeps.
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    cmd.Parameters.AddWithValue("@search", paramsDto.IsSearch ? paramsDto.Search : string.Empty);
                    cmd.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(paramsDto));
                    cmd.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(paramsDto));
                    cmd.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(paramsDto));
                    cmd.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(paramsDto));
                    conn.Open();

                    using (var reader = cmd.ExecuteReader())
                    {
                        CsvHelper.GenerateCSV(reader, writer);
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so the caller still receives the file
                // name even when the file is empty or partly written.
                Logger.Error(exception);
                writer.Close();
            }
            return uid;
        }

        /// <summary>
        /// Returns pending changes from the ObjectStateManager, or an empty sequence when the unit
        /// of work is missing or is not an EFUnitOfWork. The Where is deferred, so entry states are
        /// read when the sequence is enumerated. Accepting changes resets entries to Unchanged, so
        /// enumeration must happen before that.
        /// </summary>
        public IEnumerable<ObjectStateEntry> GetModifiedEntries()
        {
            var objectEntries = Enumerable.Empty<ObjectStateEntry>();
            if (UnitOfWork != null && UnitOfWork is EFUnitOfWork)
            {
                objectEntries = (UnitOfWork as EFUnitOfWork).Context.ObjectStateManager
                    .GetObjectStateEntries(EntityState.Added | EntityState.Deleted | EntityState.Modified)
                    .Where(e => !e.IsRelationship && e.Entity != null && e.Entity is IAuditable);
            }
            return objectEntries;
        }

        /// <summary>
        /// Pairs each entity with its log so that create logs can be completed later. The same
        /// filter as GetModifiedEntries is applied again, so entries gathered elsewhere are
        /// filtered too. Unchanged or Detached entries add nothing.
        /// </summary>
        public IEnumerable<Tuple<IAuditable, AuditLogDTO>> GetAuditLogsByEntity(IEnumerable<ObjectStateEntry> entries)
        {
            var logsByEntity = new List<Tuple<IAuditable, AuditLogDTO>>();
            IAuditable auditableEntity;
            foreach (var entry in entries)
            {
                if (!entry.IsRelationship && entry.Entity != null && entry.Entity is IAuditable)
                {
                    auditableEntity = (IAuditable)entry.Entity;
                    if (entry.State == EntityState.Added)
                    {
                        logsByEntity.Add(new Tuple<IAuditable, AuditLogDTO>(auditableEntity, GetCreateLog(entry)));
                    }
                    else if (entry.State == EntityState.Deleted)
                    {
                        logsByEntity.Add(new Tuple<IAuditable, AuditLogDTO>(auditableEntity, GetDeleteLog(entry)));
                    }
                    else if (entry.State == EntityState.Modified)
                    {
                        // A modified entry can yield zero or more pairs. AddRange enumerates the
                        // lazy Select at once, so the captured auditableEntity is still this
                        // entry's entity.
                        IEnumerable<Tuple<IAuditable, AuditLogDTO>> updateLogs = GetUpdateLogs(entry).Select(log => new Tuple<IAuditable, AuditLogDTO>(auditableEntity, log));
                        logsByEntity.AddRange(updateLogs);
                    }
                }
            }

            return logsByEntity;
        }

        /// <summary>
        /// Completes create logs in place: RecordId is re-read and the whole entity becomes the
        /// JSON CurrentValue. The pairs hold the same DTO objects, so the list passed to
        /// SaveAuditLogs sees these changes.
        /// </summary>
        public void SetAuditLogValuesAfterCreation(IEnumerable<Tuple<IAuditable, AuditLogDTO>> logsByEntity)
        {
            IAuditable entity;
            AuditLogDTO log;
            foreach (var logByEntity in logsByEntity)
            {
                entity = logByEntity.Item1;
                log = logByEntity.Item2;

                if (log.Action == AuditLogAction.Create)
                {
                    log.RecordId = entity.RecordId;
                    log.CurrentValue = JsonConvert.SerializeObject(entity);
                }
            }
        }

        /// <summary>
        /// Inserts one row per log through A4S_sp_CreateAuditLog. It uses a single connection and
        /// one command whose parameter values are overwritten each time. The user name is looked up
        /// once for UserId and sent as NULL if no user matches. With no logs, the connection still
        /// opens but nothing is written.
        /// </summary>
        public void SaveAuditLogs(IEnumerable<AuditLogDTO> logs)
        {
            int userId = this.UserId;
            string userName = UnitOfWork.Users.Where(u => u.Id == userId).Select(u => u.UserName).FirstOrDefault();


            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(this.ClientId)))
            using (var cmd = new SqlCommand("A4S_sp_CreateAuditLog", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                cmd.Parameters.Add("@userId", SqlDbType.Int);
                cmd.Parameters.Add("@userName", SqlDbType.NVarChar);
                cmd.Parameters.Add("@action", SqlDbType.TinyInt);
                cmd.Parameters.Add("@area", SqlDbType.NVarChar);
                cmd.Parameters.Add("@recordId", SqlDbType.NVarChar);
                cmd.Parameters.Add("@property", SqlDbType.NVarChar);
                cmd.Parameters.Add("@previousValue", SqlDbType.NVarChar);
                cmd.Parameters.Add("@currentValue", SqlDbType.NVarChar);

                conn.Open();

                foreach (AuditLogDTO log in logs)
                {
                    cmd.Parameters["@userId"].Value = userId;
                    cmd.Parameters["@userName"].Value = userName ?? (object)DBNull.Value;
                    cmd.Parameters["@action"].Value = log.Action;
                    cmd.Parameters["@area"].Value = log.Area;
                    cmd.Parameters["@recordId"].Value = log.RecordId;
                    cmd.Parameters["@property"].Value = log.Property ?? (object)DBNull.Value;
                    cmd.Parameters["@previousValue"].Value = log.PreviousValue ?? (object)DBNull.Value;
                    cmd.Parameters["@currentValue"].Value = log.CurrentValue ?? (object)DBNull.Value;
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// CurrentValue starts empty and is filled later by SetAuditLogValuesAfterCreation. Area is
        /// the entity set name.
        /// </summary>
        private AuditLogDTO GetCreateLog(ObjectStateEntry entry)
        {
            return new AuditLogDTO
            {
                Action = AuditLogAction.Create,
                Area = entry.EntitySet.Name,
                RecordId = ((IAuditable)entry.Entity).RecordId,
                Property = null,
                PreviousValue = null,
                CurrentValue = null
            };
        }

        /// <summary>
        /// A delete keeps the whole entity, serialized by Json.NET, as PreviousValue.
        /// </summary>
        private AuditLogDTO GetDeleteLog(ObjectStateEntry entry)
        {
            return new AuditLogDTO
            {
                Action = AuditLogAction.Delete,
                Area = entry.EntitySet.Name,
                RecordId = ((IAuditable)entry.Entity).RecordId,
                Property = null,
                PreviousValue = JsonConvert.SerializeObject(entry.Entity),
                CurrentValue = null
            };
        }

        /// <summary>
        /// Compares each property reported as modified by its string form and logs only those whose
        /// text differs. For example, a property set from 5 back to 5 gives no row.
        /// </summary>
        private IEnumerable<AuditLogDTO> GetUpdateLogs(ObjectStateEntry entry)
        {
            var logs = new List<AuditLogDTO>();
            string area = entry.EntitySet.Name;
            string recordId = ((IAuditable)entry.Entity).RecordId;

            string previousValueObj;
            string currentValueObj;
            foreach (var propertyName in entry.GetModifiedProperties())
            {
                previousValueObj = entry.OriginalValues[propertyName].ToString();
                currentValueObj = entry.CurrentValues[propertyName].ToString();

                // On non-SaaS installs, Counter and Feature values are decrypted with the client
                // license key and vector before the comparison, so the log stores the decrypted
                // text.
                if (!ConfigManager.ApplicationConfig.IsSaaS && (entry.Entity is Counter || entry.Entity is Feature))
                {
                    string key = ClientLicenseKeys.ENCRYPTION_KEY;
                    string iv = ClientLicenseKeys.ENCRYPTION_VECTOR;

                    previousValueObj = Encrypter.Decrypt(previousValueObj, key, iv);
                    currentValueObj = Encrypter.Decrypt(currentValueObj, key, iv);
                }

                if (!currentValueObj.Equals(previousValueObj))
                {
                    AuditLogDTO log = new AuditLogDTO
                    {
                        Action = AuditLogAction.Update,
                        Area = area,
                        RecordId = recordId,
                        Property = propertyName,
                        PreviousValue = previousValueObj,
                        CurrentValue = currentValueObj
                    };
                    logs.Add(log);
                }
            }

            return logs;
        }

    }
}
