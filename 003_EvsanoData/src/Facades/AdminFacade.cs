/*
 * Serves an admin console. It changes a system login password, exports and pages completed cases
 * from a per-client database, creates, lists and deletes encrypted licenses, and reads or clears
 * diagnostic logs, request logs, sessions and mobile offline logs through stored procedures. The
 * class has no fields, so calls share no state. The methods take connection strings and entity
 * models from DataContext.Config and EFDataManager. The log listings read the first result set
 * into DTOs and flatten any later result sets into a name/value dictionary, whose TotalRecords and
 * TotalDisplayedRecords keys set the paging totals. The session listings instead rerun their
 * procedure in count mode. A CSV export flows from QueryCompletedCases through the raw-SQL
 * GetCompletedCases into GenerateCompletedCasesCSVFile.
 */
using Evsano.API.Admin;
using Evsano.API.Client;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Settings;
using Evsano.Data.DataGrid;
using Evsano.Data.DTO;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Objects;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Torrira.Util;
using License = Evsano.Model.EvsanoDatabase.License;
using TorriraUtil = Torrira.Util.Encrypter;

namespace Evsano.Data.Facades
{
	/// <summary>
	/// Stateless facade. Each method fetches its own connection string or model, so an instance can
	/// be reused freely between calls.
	/// </summary>
	public class AdminFacade
	{

		#region Constructors

		/// <summary>
		/// Protected, so outside code cannot call new; instances come from Create, and subclasses
		/// may still derive from this type.
		/// </summary>
		protected AdminFacade() { }
		/// <summary>
		/// Internal factory: only code in this assembly can obtain an instance.
		/// </summary>
		internal static AdminFacade Create()
		{
			return new AdminFacade();
		}

		#endregion

        #region Setup

        /// <summary>
        /// Changes the stored password only when it differs from the current one, comparing against
        /// the decrypted stored value so an unchanged password causes no write. With withContext
        /// false, commandCenterUserId is ignored and only the "sysadmin" row can match. When no row
        /// matches, nothing happens.
        /// </summary>
        public void UpdateProfile(int commandCenterUserId, string password, bool withContext = false)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            // Only logins with no ClientId qualify. FirstOrDefault has no ordering, so if both the
            // "sysadmin" row and the CommandCenterUserId row exist, whichever the database returns
            // first is the one updated.
            var user = db.UserLogins.FirstOrDefault(o => o.ClientId == null && (o.Email == "sysadmin" || (withContext && o.CommandCenterUserId == commandCenterUserId)));
            if (user != null && Torrira.Util.Encrypter.Decrypt(user.Password) != password)
            {
                // The external password change runs before the local save and receives the old
                // decrypted and the new plain password; if it throws, SaveChanges is never reached
                // and the stored password stays as it was.
                if (withContext && user.CommandCenterUserId != null)
                {
                    MultiModeContext.System.UpdatePassword(user.UserName, Torrira.Util.Encrypter.Decrypt(user.Password), password, "system");
                }
                // The new password is stored encrypted, matching the Decrypt comparison above on
                // the next call.
                user.Password = Torrira.Util.Encrypter.Encrypt(password);
                db.SaveChanges();
            }
        }

        #endregion

        #region Tenant

        /// <summary>
        /// Writes the rows as a UTF-8 CSV into a temp folder taken from the "TempFolder" setting,
        /// with the literal path as the fallback. The file name is a localized label plus ".csv",
        /// so every export produces the same name and the existing file is overwritten. Only the
        /// file name is returned, not the full path, so callers must combine it with the same
        /// folder to read it back.
        /// </summary>
        public string GenerateCompletedCasesCSVFile(IEnumerable<CompletedCaseDTO> data, IEnumerable<string> visibleColumns)
        {
            var tempFolderPath = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var csFileName = Resources.Labels.CompletedCases + ".csv";
            var csFilePath = tempFolderPath + "\\" + csFileName;

            // Each visible column maps to itself, and only these columns are passed to the CSV
            // writer. A column name listed twice makes Dictionary.Add throw an ArgumentException
            // before any file is opened.
            var columnsMapping = new Dictionary<string, string>();
            foreach (var visibleColumn in visibleColumns)
                columnsMapping.Add(visibleColumn, visibleColumn);

            // The StreamWriter is created with append set to false, so an existing file is
            // truncated; the using block flushes and closes it before the name is returned.
            using (TextWriter sw = new StreamWriter(csFilePath, false, Encoding.UTF8))
            {
                CsvHelper.GenerateCSV<CompletedCaseDTO>(data, sw, new CsvHelperExportOptions
                {
                    AddHeader = true,
                    Separator = ",",
                    Translate = true,
                    ColumnsMapping = columnsMapping
                });
            }

            return csFileName;
        }

        /// <summary>
        /// Builds a filtered query over the client's completed cases, materializes it with raw SQL
        /// and returns the CSV file name. No page start or length is applied, so every row matching
        /// the search and advanced filter is exported.
        /// </summary>
        public string QueryCompletedCases(int clientId, DataTableParamsDTO tableParams)
        {
            var clientConnectionString = DataContext.Config.GetClientDBConnectionString(clientId);
            var query = EFDataManager.NewClientModel(clientConnectionString).CompletedCases.GetQueryable();

            // The raw search text only gates the condition; the unescaped form is what gets turned
            // into the search condition.
            if (!string.IsNullOrEmpty(tableParams.Search))
            {
                query = DataTableHelper.GenerateSearchCondition(query, tableParams.SearchUnescaped, true);
            }

            if (tableParams.AdvancedFilter != null)
            {
                query = DataTableHelper.GenerateAdvancedFilterCondition(query, tableParams.AdvancedFilter);
            }

            var entityColumnName = "Id";
            // Export order is fixed on the Id column; the table's own sort settings are not used
            // on this path.
            query = query.OrderBy(entityColumnName, true);

            var data = GetCompletedCases(query, clientConnectionString);

            return GenerateCompletedCasesCSVFile(data, tableParams.VisibleColumns);
        }
        
        /// <summary>
        /// Turns the query into SQL text with ToTraceString and runs it on a fresh SqlConnection,
        /// mapping each row by column name. The query must be an ObjectQuery, otherwise the cast
        /// throws InvalidCastException. The direct casts need non-null values of exactly the cast
        /// types. All rows are loaded into the list before it is returned.
        /// </summary>
        public IEnumerable<CompletedCaseDTO> GetCompletedCases(IQueryable<CompletedCase> query, string clientConnectionString)
        {
            var list = new List<CompletedCaseDTO>();
            
            using (var conn = new SqlConnection(clientConnectionString))
            {
                conn.Open();
                // The SQL comes from the query itself, so the filters added in QueryCompletedCases
                // are already part of the command text.
                var cmd = new SqlCommand(((ObjectQuery)query).ToTraceString(), conn);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new CompletedCaseDTO();
                        item.CompletedDate = (DateTime)reader[@"CompletedDate"];
                        item.Id = (int)reader[@"Id"];
                        // Enum fields are unboxed straight from the column value, so the stored
                        // number must be of the enum's underlying type.
                        item.LicenseCounterType = (LicenseCounterType)reader[@"LicenseCounterType"];
                        
                        item.RespondentId = (int)reader[@"RespondentId"];
                        item.SurveyId = (int)reader[@"SurveyId"];
                        item.LicenseId = (int)reader[@"LicenseId"];

                        item.SurveyLicenseCompletedReason = (SurveyLicenseCompletedReason)reader["SurveyLicenseCompletedReason"];
                        
                        item.SurveyName = (string)reader[@"SurveyName"];
                        list.Add(item);
                    }
                }
            }

            return list;
        }
        
        /// <summary>
        /// Projects completed cases into DTOs inside the query and hands the still-deferred
        /// sequence to DataTableHelper.GetDataTableResult, which applies the table parameters.
        /// Unlike QueryCompletedCases, no raw SQL is used here.
        /// </summary>
        public DataTableResultDTO GetCompletedCases(int clientId, DataTableParamsDTO tableParams)
        {
            var connString = DataContext.Config.GetClientDBConnectionString(clientId);

            // The integer columns are cast to the two enum types inside the projection, so callers
            // receive typed values.
            var items = EFDataManager.NewClientModel(connString).CompletedCases.Select(c => new CompletedCaseDTO
            {
                Id = c.Id,
                SurveyId = c.SurveyId,
                LicenseId = c.LicenseId,
                SurveyName = c.SurveyName,
                RespondentId = c.RespondentId,
                CompletedDate = c.CompletedDate,
                LicenseCounterType = (LicenseCounterType)c.LicenseCounterType,
                SurveyLicenseCompletedReason = (SurveyLicenseCompletedReason)c.SurveyLicenseCompletedReason
            });

            return DataTableHelper.GetDataTableResult(tableParams, items);
        }

        #endregion Tenant

        #region Packages

        /// <summary>
        /// Returns null when no license has the given id.
        /// </summary>
        public License GetClientLicense(int id)
		{
			return EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString).Licenses
				.Where(l => l.Id == id).FirstOrDefault();
		}

		/// <summary>
		/// The projection leaves out Value, so the encrypted license payload is not loaded for the
		/// list view.
		/// </summary>
		public DataTableResultDTO GetClientLicenses(DataTableParamsDTO tableParams)
		{
			var items = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString).Licenses.Select(l => new ClientLicenseDTO {
				Id = l.Id,
				CustomerName = l.CustomerName,
				RequestToken = l.RequestToken,
				CreatedDate = l.CreatedDate,
				ExpirationDate = l.ExpirationDate,
			});
			return DataTableHelper.GetDataTableResult(tableParams, items);
		}

		/// <summary>
		/// Virtual, so a subclass can supply packages from elsewhere. The result is a deferred
		/// query that runs only when enumerated. The nullable casts let rows without a counter or
		/// feature type come back as null.
		/// </summary>
		public virtual IEnumerable<LicensePackageDTO> GetLicensingPackage(string packageName)
		{
			return EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString).LicensingPackages
				.Where(lp => lp.Package == packageName)
				.Select(lp => new LicensePackageDTO {
					CounterType = (LicenseCounterType?)lp.CounterType,
					FeatureType = (FeatureType?)lp.FeatureType,
					Value = lp.Value,
				});
		}

		/// <summary>
		/// Stamps the token and expiration onto each counter and feature, modifying the caller's
		/// list items. It serializes them to JSON, encrypts the JSON with the license key and
		/// vector, and stores the ciphertext in Value. The Id assigned by the database is returned.
		/// Null counters or features throw before anything is saved.
		/// </summary>
		public int CreateLicense(string token, string customer, DateTime expiration, List<LicenseCounterDTO> counters, List<LicenseFeatureDTO> features, bool deactivateExisting)
		{
			// Remaining starts at MaxValue unless the counter is unlimited or has no maximum, in
			// which case it is 0. For example, MaxValue 500 with Unlimited false gives 500, and
			// MaxValue 500 with Unlimited true gives 0.
			counters.ForEach(x => { x.Token = token; x.Expiration = expiration; x.Remaining = x.Unlimited || x.MaxValue == null ? 0 : x.MaxValue.Value; });
			features.ForEach(x => { x.Token = token; x.Expiration = expiration; });
			// The serialized ClientLicense also carries deactivateExisting, so that flag travels
			// inside the encrypted payload rather than in a database column.
			var license = Encrypter.Encrypt(JsonConvert.SerializeObject(new ClientLicense(token, counters, features, deactivateExisting)), ClientLicenseKeys.ENCRYPTION_KEY, ClientLicenseKeys.ENCRYPTION_VECTOR);
			var db = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
			var entity = new License() {
				RequestToken = token,
				CustomerName = customer,
				CreatedDate = DateTime.UtcNow,
				ExpirationDate = expiration,
				Value = license,
			};
			db.Licenses.Add(entity);
			db.SaveChanges();
			// Entity Framework fills the generated key on the entity during SaveChanges, which is
			// why Id is read only after the save.
			return entity.Id;
		}

		/// <summary>
		/// Reverses CreateLicense's encryption with the same key and vector, yielding the JSON text
		/// of the stored Value.
		/// </summary>
		public string DecryptClientLicense(string license)
		{
			return Encrypter.Decrypt(license, ClientLicenseKeys.ENCRYPTION_KEY, ClientLicenseKeys.ENCRYPTION_VECTOR);
		}

		/// <summary>
		/// Loads each license by id with one query per id and marks it for removal. A single
		/// SaveChanges at the end writes all removals together, so nothing is deleted until every
		/// id has been processed.
		/// </summary>
		public void DeleteClientLicenses(int[] itemIds)
		{
			var db = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
			foreach (var id in itemIds)
			{
				var definition = db.Licenses.FirstOrDefault(def => def.Id == id);
				db.Licenses.Remove(definition);
			}
			db.SaveChanges();
		}

		#endregion

		#region Logs

		/// <summary>
		/// Pages diagnostic logs through a stored procedure. The search text is sent only when the
		/// table reports an active search, and the filter, sort and index range come from
		/// DataTableHelper. Rows become ApplicationLogDTOs, and the procedure's later result sets
		/// supply the totals.
		/// </summary>
		public DataTableResultDTO GetLogs(DataTableParamsDTO tableParams)
		{
			IList<ApplicationLogDTO> logs = new List<ApplicationLogDTO>();
			Dictionary<string, object> output = new Dictionary<string, object>();
			var result = new DataTableResultDTO<ApplicationLogDTO> { Echo = tableParams.Echo };
			// An empty string, not null, is sent when no search is active, so the parameter always
			// carries a value.
			var searchFilter = tableParams.IsSearch ? tableParams.Search : string.Empty;
			using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
			{
				using (var cmd = new SqlCommand("A4S_sp_GetDiagnosticLogs", conn))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@search", searchFilter);
					cmd.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
					cmd.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(tableParams));
					cmd.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
					cmd.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

					conn.Open();
					using (var reader = cmd.ExecuteReader())
					{
						// Ordinals are resolved once before the loop. GetOrdinal throws
						// IndexOutOfRangeException if the procedure's first result set lacks any
						// of these columns.
						var colId = reader.GetOrdinal(@"Id");
						var colApplication = reader.GetOrdinal(@"ApplicationName");
						var colServer = reader.GetOrdinal(@"MachineName");
						var colDate = reader.GetOrdinal(@"Date");
						var colLevel = reader.GetOrdinal(@"LevelName");
						var colUserId = reader.GetOrdinal(@"UserId");
						var colClientId = reader.GetOrdinal(@"ClientId");
						var colSurveyId = reader.GetOrdinal(@"SurveyId");
						var colPanelId = reader.GetOrdinal(@"PanelId");
						var colItemId = reader.GetOrdinal(@"ItemId");
						var colMessage = reader.GetOrdinal(@"Message");
						var colStackTrace = reader.GetOrdinal(@"StackTrace");
						var colAction = reader.GetOrdinal(@"Action");
						while (reader.Read())
						{
							logs.Add(new ApplicationLogDTO
							{
								Id = reader.SafeRead<int>(colId),
								Application = reader.SafeRead<string>(colApplication),
								Server = reader.SafeRead<string>(colServer),
								Date = reader.SafeRead<DateTime>(colDate),
								LogLevelValue = reader.SafeRead<string>(colLevel),
								UserId = reader.SafeRead<int>(colUserId),
								ClientId = reader.SafeRead<int>(colClientId),
								SurveyId = reader.SafeRead<int>(colSurveyId),
								PanelId = reader.SafeRead<int>(colPanelId),
								ItemId = reader.SafeRead<int>(colItemId),
								Message = reader.SafeRead<string>(colMessage),
								StackTrace = reader.SafeRead<string>(colStackTrace),
								Action = reader.SafeRead<string>(colAction),
							});
						}
						// Later result sets are read only after the log rows, because a data
						// reader moves forward through result sets in order.
						result.Data = logs;
						// Each column of every row in the later result sets becomes a dictionary
						// entry keyed by its name. A name repeated across those rows or sets makes
						// Dictionary.Add throw.
						while (reader.NextResult())
						{
							while (reader.Read())
							{
								for (int i = 0; i < reader.FieldCount; i++)
								{
									output.Add(reader.GetName(i), reader.GetValue(i));
								}
							}
						}

						// The whole dictionary is also handed back as AdditionalData, so any extra
						// values the procedure returns reach the caller.
						result.AdditionalData = output;
					}
				}
			}

			// TotalRecords keeps its default when the key is absent. The cast needs the column to
			// be an int.
			if (output.TryGetValue("TotalRecords", out var totalRecords))
			{
				result.TotalRecords = (int)totalRecords;
			}
			// Falls back to TotalRecords when no filtered count is returned. For example,
			// {TotalRecords: 120, TotalDisplayedRecords: 15} gives 120 and 15, while
			// {TotalRecords: 120} alone gives 120 for both.
			result.TotalDisplayedRecords = output.TryGetValue("TotalDisplayedRecords", out var filteredDisplayedRecords) ? (int)filteredDisplayedRecords : result.TotalRecords;

			return result;
		}

        /// <summary>
        /// Runs the clear procedure with no parameters; the affected row count is not returned.
        /// </summary>
        public void ClearLogs()
        {
            using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
            {
                using (var cmd = new SqlCommand("A4S_sp_ClearDiagnosticLogs", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same flow as GetLogs against the request-log procedure: paged rows become RequestLogDTOs
        /// and the totals come from the later result sets.
        /// </summary>
        public DataTableResultDTO GetRequestLogs(DataTableParamsDTO tableParams)
        {
            IList<RequestLogDTO> logs = new List<RequestLogDTO>();
            Dictionary<string, object> output = new Dictionary<string, object>();
            var result = new DataTableResultDTO<RequestLogDTO> { Echo = tableParams.Echo };
            var searchFilter = tableParams.IsSearch ? tableParams.Search : string.Empty;
            using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetRequestLogs", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@search", searchFilter);
                    cmd.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                    cmd.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(tableParams));
                    cmd.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                    cmd.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

                    conn.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        var colId = reader.GetOrdinal(@"Id");
                        var colUrl = reader.GetOrdinal(@"Url");
                        var colStartDate = reader.GetOrdinal(@"StartDate");
                        var colEndDate = reader.GetOrdinal(@"EndDate");
                        var colDuration = reader.GetOrdinal(@"Duration");
                        var colApplicationName = reader.GetOrdinal(@"ApplicationName");
                        var colMachineName = reader.GetOrdinal(@"MachineName");
                        var colUserId = reader.GetOrdinal(@"UserId");
                        var colClientId = reader.GetOrdinal(@"ClientId");
                        var colSurveyId = reader.GetOrdinal(@"SurveyId");
                        var colClientIp = reader.GetOrdinal(@"ClientIp");
                        var colClientBrowser = reader.GetOrdinal(@"ClientBrowser");

                        while (reader.Read())
                        {
                            logs.Add(new RequestLogDTO
                            {
                                Id = reader.SafeRead<int>(colId),
                                Url = reader.SafeRead<string>(colUrl),
                                StartDate = reader.SafeRead<DateTime>(colStartDate),
                                EndDate = reader.SafeRead<DateTime>(colEndDate),
                                Duration = reader.SafeRead<int>(colDuration),
                                Application = reader.SafeRead<string>(colApplicationName),
                                Server = reader.SafeRead<string>(colMachineName),
                                UserId = reader.SafeRead<int>(colUserId),
                                ClientId = reader.SafeRead<int>(colClientId),
                                SurveyId = reader.SafeRead<int>(colSurveyId),
                                ClientIp = reader.SafeRead<string>(colClientIp),
                                ClientBrowser = reader.SafeRead<string>(colClientBrowser)
                            });
                        }

                        result.Data = logs;

                        while (reader.NextResult())
                        {
                            while (reader.Read())
                            {
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    output.Add(reader.GetName(i), reader.GetValue(i));
                                }
                            }
                        }

                        result.AdditionalData = output;
                    }
                }
            }

            // Totals resolve as in GetLogs: a missing TotalDisplayedRecords copies TotalRecords.
            if (output.TryGetValue("TotalRecords", out var totalRecords))
            {
                result.TotalRecords = (int)totalRecords;
            }
            result.TotalDisplayedRecords = output.TryGetValue("TotalDisplayedRecords", out var filteredDisplayedRecords) ? (int)filteredDisplayedRecords : result.TotalRecords;

            return result;
        }

        /// <summary>
        /// Runs the request-log clear procedure with no parameters and returns nothing.
        /// </summary>
        public void ClearRequestLogs()
        {
            using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
            {
                using (var cmd = new SqlCommand("A4S_sp_ClearRequestLogs", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion Logs

        #region Sessions

        /// <summary>
        /// Calls the same procedure as GetSessions with getCount set, an empty sort and -1 for both
        /// indexes, and reads a single scalar. With the default arguments it counts all of the
        /// user's sessions, without search or filter.
        /// </summary>
        public int GetSessionsCount(int userId, string search = "", string advancedFilter = "")
        {
            var count = 0;

            using (var conn = new SqlConnection(DataContext.Config.SessionDBConnectionString))
            {
                using (var cmd = new SqlCommand("VX_listsp_GetEvsanoSessions", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@userId", userId);
                    cmd.Parameters.AddWithValue("@search", search);
                    cmd.Parameters.AddWithValue("@nvcFilter", advancedFilter);
                    cmd.Parameters.AddWithValue("@nvcSortOrder", string.Empty);
                    cmd.Parameters.AddWithValue("@iStartIndex", -1);
                    cmd.Parameters.AddWithValue("@iEndIndex", -1);
                    cmd.Parameters.AddWithValue("@getCount", true);

                    conn.Open();
                    // ExecuteScalar returns the first column of the first row, which must be an
                    // int for this cast.
                    count = (int)cmd.ExecuteScalar();
                }
            }

            return count;
        }

        /// <summary>
        /// Reads one page of sessions, then calls GetSessionsCount twice: once unfiltered for
        /// TotalRecords and once with the same search and filter for TotalDisplayedRecords. That
        /// makes three round trips, each on its own connection.
        /// </summary>
        public DataTableResultDTO GetSessions(DataTableParamsDTO tableParams, int userId)
        {
            var sessions = new List<SessionDTO>();
            var searchFilter = tableParams.IsSearch ? tableParams.Search : string.Empty;
            var advancedFilter = DataTableHelper.GetSqlAdvancedFilter(tableParams);
            // The sort is passed as one string of column and direction, for example "Created
            // DESC", or as empty when the table has no sort.
            var sortOrder = tableParams.IsSort ? string.Format("{0} {1}", tableParams.SortColumn, tableParams.SortAscending ? "ASC" : "DESC") : string.Empty;
            using (var conn = new SqlConnection(DataContext.Config.SessionDBConnectionString))
            {
                using (var cmd = new SqlCommand("VX_listsp_GetEvsanoSessions", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@userId", userId);
                    cmd.Parameters.AddWithValue("@search", searchFilter);
                    cmd.Parameters.AddWithValue("@nvcFilter", advancedFilter);
                    cmd.Parameters.AddWithValue("@nvcSortOrder", sortOrder);
                    // The procedure takes 1-based inclusive bounds: PageStart 20 with PageLength
                    // 10 sends 21 and 30.
                    cmd.Parameters.AddWithValue("@iStartIndex", tableParams.PageStart + 1);
                    cmd.Parameters.AddWithValue("@iEndIndex", tableParams.PageStart + tableParams.PageLength);
                    cmd.Parameters.AddWithValue("@getCount", false);

                    conn.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        var colId = reader.GetOrdinal(@"SessionId");
                        var colCreated = reader.GetOrdinal(@"Created");
                        var colExpires = reader.GetOrdinal(@"Expires");
                        var colLocked = reader.GetOrdinal(@"LockDate");
                        var colFlags = reader.GetOrdinal(@"Flags");
                        var colClientId = reader.GetOrdinal(@"ClientId");
                        var colUserId = reader.GetOrdinal(@"UserId");
                        while (reader.Read())
                        {
                            sessions.Add(new SessionDTO
                            {
                                Id = reader.SafeRead<string>(colId),
                                Created = reader.SafeRead<DateTime>(colCreated),
                                Expires = reader.SafeRead<DateTime>(colExpires),
                                Locked = reader.SafeRead<DateTime>(colLocked),
                                Flags = reader.SafeRead<int>(colFlags),
                                ClientId = reader.SafeRead<int>(colClientId),
                                UserId = reader.SafeRead<int>(colUserId),
                            });
                        }
                    }
                }
            }

            // The count calls run after the reading connection is disposed, so only one connection
            // is open at a time.
            return new DataTableResultDTO
            {
                Echo = tableParams.Echo,
                Data = sessions,
                TotalRecords = this.GetSessionsCount(userId),
                TotalDisplayedRecords = GetSessionsCount(userId, searchFilter, advancedFilter)
            };
        }

        /// <summary>
        /// Count-mode counterpart of GetSurveySessions; it works like GetSessionsCount with the
        /// survey-session procedure.
        /// </summary>
        public int GetSurveySessionsCount(int userId, string search = "", string advancedFilter = "")
        {
            var count = 0;

            using (var conn = new SqlConnection(DataContext.Config.SessionDBConnectionString))
            {
                using (var cmd = new SqlCommand("VX_listsp_GetSurveySessions", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@userId", userId);
                    cmd.Parameters.AddWithValue("@search", search);
                    cmd.Parameters.AddWithValue("@nvcFilter", advancedFilter);
                    cmd.Parameters.AddWithValue("@nvcSortOrder", string.Empty);
                    cmd.Parameters.AddWithValue("@iStartIndex", -1);
                    cmd.Parameters.AddWithValue("@iEndIndex", -1);
                    cmd.Parameters.AddWithValue("@getCount", true);

                    conn.Open();
                    count = (int)cmd.ExecuteScalar();
                }
            }

            return count;
        }

        /// <summary>
        /// Pages survey sessions the same way as GetSessions, with totals from two
        /// GetSurveySessionsCount calls. Before reading, it may decide to blank out respondent IP
        /// addresses.
        /// </summary>
        public DataTableResultDTO GetSurveySessions(DataTableParamsDTO tableParams, int userId)
        {
            var sessions = new List<SurveySessionDTO>();
            var anonymizeRespondentIp = false;
            // The client is looked up only when the current context has a positive ClientId. With
            // no client, or when the lookup returns null, IPs are returned as stored.
            if (DataContext.Current.ClientId > 0)
            {
                var client = DataContext.System.GetClient(DataContext.Current.ClientId, false);
                if(client is not null) {
                    // When the client disables respondent IP persistence, every row's IpAddress
                    // below is replaced with an empty string rather than the stored value.
                    anonymizeRespondentIp = client.DisableRespondentIpPersistence;
                }
            }
            var searchFilter = tableParams.IsSearch ? tableParams.Search : string.Empty;
            var advancedFilter = DataTableHelper.GetSqlAdvancedFilter(tableParams);
            var sortOrder = tableParams.IsSort ? string.Format("{0} {1}", tableParams.SortColumn, tableParams.SortAscending ? "ASC" : "DESC") : string.Empty;
            using (var conn = new SqlConnection(DataContext.Config.SessionDBConnectionString))
            {
                using (var cmd = new SqlCommand("VX_listsp_GetSurveySessions", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@userId", userId);
                    cmd.Parameters.AddWithValue("@search", searchFilter);
                    cmd.Parameters.AddWithValue("@nvcFilter", advancedFilter);
                    cmd.Parameters.AddWithValue("@nvcSortOrder", sortOrder);
                    // Same 1-based inclusive bounds as GetSessions: PageStart 0 with PageLength 25
                    // sends 1 and 25.
                    cmd.Parameters.AddWithValue("@iStartIndex", tableParams.PageStart + 1);
                    cmd.Parameters.AddWithValue("@iEndIndex", tableParams.PageStart + tableParams.PageLength);
                    cmd.Parameters.AddWithValue("@getCount", false);

                    conn.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        var colId = reader.GetOrdinal(@"SessionId");
                        var colCreated = reader.GetOrdinal(@"Created");
                        var colExpires = reader.GetOrdinal(@"Expires");
                        var colLocked = reader.GetOrdinal(@"LockDate");
                        var colSurveyId = reader.GetOrdinal(@"SurveyId");
                        var colProjectName = reader.GetOrdinal(@"ProjectName");
                        var colClientId = reader.GetOrdinal(@"ClientId");
                        var colRespondentId = reader.GetOrdinal(@"RespondentId");
                        var colIpAddress = reader.GetOrdinal(@"IpAddress");
                        var colCurrentQuestion = reader.GetOrdinal(@"CurrentQuestionAlias");
                        var colProgression = reader.GetOrdinal(@"Progression");
                        while (reader.Read())
                        {
                            // IpAddress depends on anonymizeRespondentIp, which is fixed for the
                            // whole page, and Progress is read as a double.
                            sessions.Add(new SurveySessionDTO
                            {
                                Id = reader.SafeRead<string>(colId),
                                Created = reader.SafeRead<DateTime>(colCreated),
                                Expires = reader.SafeRead<DateTime>(colExpires),
                                Locked = reader.SafeRead<DateTime>(colLocked),
                                ClientId = reader.SafeRead<int>(colClientId),
                                RespondentId = reader.SafeRead<int>(colRespondentId),
                                SurveyId = reader.SafeRead<int>(colSurveyId),
                                SurveyName = reader.SafeRead<string>(colProjectName),
                                CurrentQuestion = reader.SafeRead<string>(colCurrentQuestion),
                                IpAddress = anonymizeRespondentIp ? string.Empty : reader.SafeRead<string>(colIpAddress),
                                Progress = reader.SafeRead<double>(colProgression),
                            });
                        }
                    }
                }
            }

            return new DataTableResultDTO
            {
                Echo = tableParams.Echo,
                Data = sessions,
                TotalRecords = this.GetSurveySessionsCount(userId),
                TotalDisplayedRecords = GetSurveySessionsCount(userId, searchFilter, advancedFilter)
            };
        }

        #endregion Sessions

        #region MobileOfflineLogs
        /// <summary>
        /// Fetches one log, including its File content, by passing the id as text to the procedure
        /// that takes a list of ids. It returns the first row, or null when the procedure returns
        /// none.
        /// </summary>
        public MobileOfflineLogsDTO GetMobileOfflineLog(int id)
        {
            var result = new DataTableResultDTO<MobileOfflineLogsDTO>();

            try
            {
                var storedProc = "A4S_sp_GetMobileOfflineLogsWithIds";
                using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
                {
                    using (var cmd = new SqlCommand(storedProc, conn))
                    {
                        conn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The id is sent as a string because the procedure's parameter is a text
                        // list of ids.
                        cmd.Parameters.AddWithValue("@Ids", id.ToString());

                        // The private mapper is called through the AdminFacade at
                        // DataContext.Admin rather than through this instance. withFile is true,
                        // so File is read.
                        result = DataContext.Admin.GetMobileOfflineLogsResultDTO(cmd, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
            }
            return ((IList<MobileOfflineLogsDTO>)result.Data).FirstOrDefault();
        }
        
        /// <summary>
        /// Multi-id form of the lookup above. The ids string is passed to the procedure unchanged,
        /// and File content is included.
        /// </summary>
        public List<MobileOfflineLogsDTO> GetMobileOfflineLog(string ids)
        {
            var result = new DataTableResultDTO<MobileOfflineLogsDTO>();

            try
            {
                var storedProc = "A4S_sp_GetMobileOfflineLogsWithIds";
                using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
                {
                    using (var cmd = new SqlCommand(storedProc, conn))
                    {
                        conn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Ids", ids);

                        result = DataContext.Admin.GetMobileOfflineLogsResultDTO(cmd, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
            }
            // ToList copies the rows into a new List for the caller.
            return ((IList<MobileOfflineLogsDTO>)result.Data).ToList();
        }

        /// <summary>
        /// Pages mobile offline logs, optionally for one client. It fills the result created here
        /// so the Echo value set up front is kept. File content is not loaded because withFile
        /// keeps its default of false.
        /// </summary>
        public DataTableResultDTO GetMobileOfflineLogs(DataTableParamsDTO tableParams, int? clientId)
        {
            var result = new DataTableResultDTO<MobileOfflineLogsDTO> { Echo = tableParams.Echo };

            var searchFilter = tableParams.IsSearch ? tableParams.Search : string.Empty;
            var storedProc = "A4S_sp_GetMobileOfflineLogs";
            using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
            {
                using (var cmd = new SqlCommand(storedProc, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@search", searchFilter);
                    cmd.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                    cmd.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(tableParams));
                    cmd.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                    cmd.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                    cmd.Parameters.AddWithValue("@clientId", clientId);

                    conn.Open();
                    // The void overload writes Data, AdditionalData and the totals into the result
                    // passed to it.
                    GetMobileOfflineLogsResultDTO(result, cmd);

                }
            }
           
            return result;
        }

        /// <summary>
        /// Opens the caller's connection and returns a live reader over the same paged procedure,
        /// with no mapping. The connection must be closed on entry, because Open throws
        /// InvalidOperationException on an open connection. Closing the reader and connection is
        /// left to the caller.
        /// </summary>
        public SqlDataReader GetMobileOfflineLogsDataReader(DataTableParamsDTO tableParams, int? clientId, SqlConnection conn)
        {
            var searchFilter = tableParams.IsSearch ? tableParams.Search : string.Empty;

            var storedProc = "A4S_sp_GetMobileOfflineLogs";

            using (var cmd = new SqlCommand(storedProc, conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@search", searchFilter);
                cmd.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                cmd.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(tableParams));
                cmd.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                cmd.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                cmd.Parameters.AddWithValue("@clientId", clientId);

                conn.Open();

                return cmd.ExecuteReader();
            }

        }

        /// <summary>
        /// Sends one mobile offline log to the create-or-update procedure. The Type enum is sent as
        /// its int value.
        /// </summary>
        public void SetMobileOfflineLogs(MobileOfflineLogsDTO mobileOfflineLogs)
        {
            var storedProc = "A4S_sp_CreateorUpdateMobileOfflineLogs";
            using (var conn = new SqlConnection(DataContext.Config.DiagnosticDBConnectionString))
            {
                using (var cmd = new SqlCommand(storedProc, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@clientId", mobileOfflineLogs.ClientId);
                    cmd.Parameters.AddWithValue("@userName", mobileOfflineLogs.UserName);
                    cmd.Parameters.AddWithValue("@userId", mobileOfflineLogs.UserId);
                    cmd.Parameters.AddWithValue("@type", (int)mobileOfflineLogs.Type);
                    cmd.Parameters.AddWithValue("@file", mobileOfflineLogs.File);
                    cmd.Parameters.AddWithValue("@fileName", mobileOfflineLogs.FileName);
                    cmd.Parameters.AddWithValue("@fileDate", mobileOfflineLogs.FileDate);
                    cmd.Parameters.AddWithValue("@deviceModel", mobileOfflineLogs.DeviceModel);
                    cmd.Parameters.AddWithValue("@deviceUuid", mobileOfflineLogs.DeviceUuid);
                    cmd.Parameters.AddWithValue("@id", SqlDbType.Int).Direction = ParameterDirection.Output;

                    conn.Open();
                    cmd.ExecuteNonQuery();
                    // The connection is closed before the output parameter is read; stored
                    // procedure output values are already set once ExecuteNonQuery returns.
                    conn.Close();
                    var newId = (int)cmd.Parameters["@id"].Value;

                }
            }
        }

        /// <summary>
        /// Convenience wrapper that builds a fresh result and fills it. It is used by the id
        /// lookups, which do not need an Echo value.
        /// </summary>
        private DataTableResultDTO<MobileOfflineLogsDTO> GetMobileOfflineLogsResultDTO(SqlCommand cmd, bool withFile = false)
        {
            var result = new DataTableResultDTO<MobileOfflineLogsDTO>();
            GetMobileOfflineLogsResultDTO(result, cmd, withFile);
            return result;
        }

        /// <summary>
        /// Runs the command, which must already be configured and whose connection must be open,
        /// and maps the first result set into MobileOfflineLogsDTOs. Later result sets are
        /// flattened into AdditionalData and the totals, as in GetLogs. The reader is disposed
        /// here.
        /// </summary>
        private void GetMobileOfflineLogsResultDTO(DataTableResultDTO<MobileOfflineLogsDTO> result, SqlCommand cmd, bool withFile = false)
        {
            var output = new Dictionary<string, object>();
            IList<MobileOfflineLogsDTO> mobileOfflineLogs = new List<MobileOfflineLogsDTO>();
            using (var reader = cmd.ExecuteReader())
            {
                // colFile stays -1 unless withFile is set, so the File column is neither looked up
                // nor read, and the procedure need not return it in that case.
                var colFile = -1;
                var colId = reader.GetOrdinal(@"Id");
                var colCreateDate = reader.GetOrdinal(@"CreateDate");
                var colClientId = reader.GetOrdinal(@"ClientId");
                var colUserId = reader.GetOrdinal(@"UserId");
                var colUserName = reader.GetOrdinal(@"UserName");
                var colType = reader.GetOrdinal(@"Type");

                if (withFile)
                {
                    colFile = reader.GetOrdinal(@"File");
                }
                var colFileName = reader.GetOrdinal(@"FileName");
                var colFileDate = reader.GetOrdinal(@"FileDate");
                var colDeviceModel = reader.GetOrdinal(@"DeviceModel");
                var colDeviceUuid = reader.GetOrdinal(@"DeviceUuid");

                while (reader.Read())
                {
                    var mobileOfflineLog = new MobileOfflineLogsDTO();
                    mobileOfflineLog.Id = reader.SafeRead<int>(colId);
                    mobileOfflineLog.CreateDate = reader.SafeRead<DateTime>(colCreateDate);
                    mobileOfflineLog.ClientId = reader.SafeRead<int>(colClientId);
                    mobileOfflineLog.UserId = reader.SafeRead<int>(colUserId);
                    mobileOfflineLog.UserName = reader.SafeRead<string>(colUserName);
                    // The stored int is cast to MobileOfflineLogType with no range check, so an
                    // unknown number becomes an unnamed enum value.
                    mobileOfflineLog.Type = (MobileOfflineLogType) reader.SafeRead<int>(colType);

                    if (withFile)
                    {
                        mobileOfflineLog.File = reader.SafeRead<string>(colFile);
                    }
                    mobileOfflineLog.FileName = reader.SafeRead<string>(colFileName);
                    mobileOfflineLog.FileDate = reader.SafeRead<DateTime>(colFileDate);
                    mobileOfflineLog.DeviceModel = reader.SafeRead<string>(colDeviceModel);
                    // DeviceUuid is read as a Guid, which matches the column type
                    // SetMobileOfflineLogs sends.
                    mobileOfflineLog.DeviceUuid = reader.SafeRead<Guid>(colDeviceUuid);

                    mobileOfflineLogs.Add(mobileOfflineLog);
                }

                result.Data = mobileOfflineLogs;

                while (reader.NextResult())
                {
                    // Every column of every later row becomes a dictionary entry; a repeated
                    // column name makes Dictionary.Add throw.
                    while (reader.Read())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            output.Add(reader.GetName(i), reader.GetValue(i));
                        }
                    }
                }

                result.AdditionalData = output;
            }

            if (output.TryGetValue("TotalRecords", out var totalRecords))
            {
                result.TotalRecords = (int)totalRecords;
            }
            // When no filtered count comes back, the displayed total copies TotalRecords, for
            // example 40 and 40.
            result.TotalDisplayedRecords = output.TryGetValue("TotalDisplayedRecords", out var filteredDisplayedRecords) ? (int)filteredDisplayedRecords : result.TotalRecords;
        }
        #endregion
    }
}
