/*
 * Imports and exports survey quota strata and per-user quota assignments as DataTables. Import
 * validates each row, writes valid strata inside one SQL transaction on the project database and
 * collects warnings and errors in a QuotaResult. After the commit it creates user strata and
 * queues a quota calculation task. The offline-user export and import share one column layout, so
 * an exported user table can be edited and read back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.Client.DTO;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Respondent;
using Resources;
using Torrira.Diagnostic;

namespace Torrira.SAT.BLL.DataServices
{
	/// <summary>
	/// Counts imported and updated strata and gathers per-row warning and error messages; the
	/// message lists are private and filled only through AddWarningMessage and AddErrorMessage.
	/// </summary>
	public class QuotaResult
	{
		private IList<string> warningMessages;
		private IList<string> errorMessages;

		public int ImportedStrata { get; set; }
		public int UpdatedStrata { get; set; }

		public QuotaResult()
		{
			this.warningMessages = new List<string>();
			this.errorMessages = new List<string>();
		}

		public void IncrementImportedStrata()
		{
			this.ImportedStrata++;
		}

		public void IncrementUpdatedStrata()
		{
			this.UpdatedStrata++;
		}

		public void AddWarningMessage(string message)
		{
			this.warningMessages.Add(message);
		}

		public void AddErrorMessage(string message)
		{
			this.errorMessages.Add(message);
		}
	}

	public class QuotaDataService
	{
		/// <summary>
		/// Row messages take the 1-based row counter as {0} and, where present, the offending cell
		/// text as {1}.
		/// </summary>
		private string warnEmptyStratum = "Empty stratum at line {0}: Ignored";
		private string warnInvalidStratum = "Invalid stratum at line {0}: {1}";
		private string warnEmptyCriterion = "Empty criterion at line {0}";
		private string errInvalidCriterion = "Invalid criterion at line {0}: {1}";
		private string errInvalidQuota = "Invalid quota value at line {0}: {1}";
		private string errInvalidStatus = "Invalid status value at line {0}: {1}";

		private string EscapeQuoteInString(string value) => value.Replace("'", "''");

		/// <summary>
		/// Reads columns by position: 0 stratum position, 1 unused count, 2 status, 3 criterion, 4
		/// label, 5 quota. A row that fails a check is skipped with a message and does not stop the
		/// import; only exceptions roll back the transaction and are rethrown.
		/// </summary>
		public QuotaResult Import(DataTable data, int clientId, int surveyId, int userId, string language)
		{
			SqlTransaction transaction = null;
			SqlConnection con = null;

			// result
			var result = new QuotaResult();

			// Existing positions, the global quota and the settings are read once before the loop
			// and reused for every row.
			IEnumerable<int> positions = DataContext.Current.Quota[surveyId].GetStrataPositions();
			StratumDTO globalQuota = DataContext.Current.Quota[surveyId].GetGlobalQuota();
			QuotaSettingsDTO settings = DataContext.Current.Quota[surveyId].GetSettings();

			// Incremented for every row, including skipped ones, so each message points at the
			// row's 1-based place in the table.
			int rowCounter = 0;

			try
			{
				con = DataContext.Config.GetProjectDatabaseConnection(clientId, surveyId);
				con.Open();
				transaction = con.BeginTransaction();

				foreach (DataRow dr in data.Rows)
				{
					int quotaPosition = 0;
					int unused = 0;
					string criterion = string.Empty;
					string label = string.Empty;
					double? quotaQuantity = null;
					int? status = null;
					string value = null;
					string variables = string.Empty;

					List<string> outVariables;

					rowCounter++;

					// When the table has two or fewer columns, every row is passed over with no
					// message.
					if (dr.ItemArray.Length > 2)
					{
						// Stratum
						value = Convert.ToString(dr[0]).Trim();
						if (string.IsNullOrWhiteSpace(value))
						{
							result.AddWarningMessage(string.Format(warnEmptyStratum, rowCounter));
							continue;
						}
						else if (!int.TryParse(value, out quotaPosition) || quotaPosition < 0)
						{
							result.AddWarningMessage(string.Format(warnInvalidStratum, rowCounter, value));
							continue;
						}

						// Unused
						value = Convert.ToString(dr[1]).Trim();
						if (string.IsNullOrWhiteSpace(value))
						{
							result.AddWarningMessage(string.Format(warnEmptyStratum, rowCounter));
							continue;
						}
						else if ((!(string.IsNullOrEmpty(value) || int.TryParse(value, out unused))) || unused < 0)
						{
							result.AddWarningMessage(string.Format(warnInvalidStratum, rowCounter, value));
							continue;
						}

						// Criterion
						value = Convert.ToString(dr[3]).Trim();
						if (string.IsNullOrWhiteSpace(value))
						{
							result.AddWarningMessage(string.Format(warnEmptyCriterion, rowCounter));
							continue;
						}
						else
						{
							criterion = value;

							StrataEquationParser parser = new StrataEquationParser();
							// The parser also returns the variable names the criterion uses; they
							// are stored comma-joined, e.g. "q1,q2".
							if (!parser.ValidateCriterionWithVariables(clientId, surveyId, language, criterion, out outVariables, out _))
							{
								result.AddErrorMessage(string.Format(errInvalidCriterion, rowCounter, criterion));
								continue;
							}

							variables = string.Join(",", outVariables.ToArray());

							foreach (string variable in outVariables)
							{
								// Upper-cases a variable name where it is directly followed by "="
								// or a space, e.g. variable "q1" turns "q1=2" into "Q1=2"; other
								// occurrences keep their case.
								criterion = criterion.Replace(variable + "=", variable.ToUpper() + "=").Replace(variable + " ", variable.ToUpper() + " ");
							}
						}

						// Label
						label = Convert.ToString(dr[4]).Trim().Contains("\"\"") ?
							Convert.ToString(dr[4]).Trim().Replace("\"\"", "\"") : Convert.ToString(dr[4]).Trim();

						// Quota (optional)
						value = Convert.ToString(dr[5]).Trim();
						if (!string.IsNullOrWhiteSpace(value))
						{
							double outValue = Double.NegativeInfinity;
							// Negative or unparsable quotas reject the row; a blank cell leaves
							// quotaQuantity null.
							if (!double.TryParse(value, out outValue) || outValue < 0)
							{
								result.AddErrorMessage(string.Format(errInvalidQuota, rowCounter, value));
								continue;
							}
							else
							{
								quotaQuantity = outValue;

								// Convert from % to quantity based on global quota (if needed)
								if (settings.InPercent.GetValueOrDefault())
								{
									double globalQuotaObjective = globalQuota.Objective.GetValueOrDefault();
									quotaQuantity = (globalQuotaObjective > 0 ? (globalQuotaObjective * quotaQuantity / 100) : 0);
								}
							}
						}

						// Status (optional)
						value = Convert.ToString(dr[2]).Trim();
						if (!string.IsNullOrWhiteSpace(value))
						{
							int outValue = Int32.MinValue;
							// Status must be 0, 1 or 2; a blank cell leaves it null.
							if (!Int32.TryParse(value, out outValue) || outValue < 0 || outValue > 2)
							{
								result.AddErrorMessage(string.Format(errInvalidStatus, rowCounter, value));
								continue;
							}
							else
							{
								status = outValue;
							}
						}

						bool isNew = positions.Contains(quotaPosition);
						// Single quotes are doubled, e.g. O'Neil becomes O''Neil, and this form is
						// passed to both AddStrataFromImport and the change log.
						label = EscapeQuoteInString(label);

						// Each row's stratum write uses the shared connection and transaction, so
						// all strata from one import commit or roll back together.
						DataContext.Current.Quota[surveyId].AddStrataFromImport(con, transaction, isNew, userId, unused, quotaPosition, criterion, label, quotaQuantity, status, variables);
						result.IncrementImportedStrata();

						DataContext.Current.ChangeLog.AppendCreationChangeLog(surveyId, userId, Evsano.Model.ClientDatabase.ChangeLogObjectType.Quotas, quotaPosition, label);
					}
				}

				// Reached only when no exception occurred in the loop; user strata and the
				// calculation task are requested only after the strata are committed.
				transaction.Commit();

				DataContext.Current.Quota[surveyId].CreateUserStrata(userId);

				QuotasCalculationConfigDTO config = new QuotasCalculationConfigDTO(true);
				DataContext.Current.Quota[surveyId].CreateTaskForQuotaCalculation(userId, config);
			}
			catch (Exception ex)
			{
				// Rolls back uncommitted stratum writes, logs the error, then rethrows it; the
				// finally block closes and disposes the connection on both paths.
				if (transaction != null)
				{
					transaction.Rollback();
					transaction = null;
				}

				Logger.Error(ex, null);
				throw;
			}
			finally
			{
				if (con != null)
				{
					con.Close();
					con.Dispose();
					con = null;
				}
			}

			return result;
		}

		/// <summary>
		/// Writes one row per stratum with a positive Id, in the header order below; missing
		/// numeric values become 0.
		/// </summary>
		public DataTable Export(int clientId, int surveyId)
		{
			QuotaSettingsDTO settings = DataContext.Current.Quota[surveyId].GetSettings();
			IEnumerable<StratumDTO> strata = DataContext.Current.Quota[surveyId].GetStrata();

			var data = new DataTable();

			DataColumnCollection columns = data.Columns;
			columns.Add(Labels.Position);
			columns.Add(Labels.Stratum);
			columns.Add(Labels.Status);
			columns.Add(Labels.Criterion);
			columns.Add(Labels.Label);
			columns.Add(Labels.Quota);
			columns.Add(Labels.Unused);
			columns.Add(Labels.Online);
			columns.Add(Labels.Completed);
			columns.Add(Labels.ToDo);
			columns.Add(Labels.Achievement);

			IEnumerable<StratumDTO> filtered = strata.Where(s => s.Id > 0);

			foreach (StratumDTO stratum in filtered)
			{
				// The quota column shows the percentage or the count depending on the survey's
				// InPercent setting.
				int quotaQuantity = (settings.InPercent.GetValueOrDefault() ? stratum.ObjectivePercentage : stratum.Objective).GetValueOrDefault();

				var row = new object[]
				{
						stratum.Position,
						stratum.Id,
						stratum.Status,
						stratum.Criterion,
						stratum.Label,
						quotaQuantity,
						stratum.Unused.GetValueOrDefault(),
						stratum.Online.GetValueOrDefault(),
						stratum.Completed.GetValueOrDefault(),
						stratum.ToDo.GetValueOrDefault(),
						stratum.Achievement.GetValueOrDefault()
				};

				data.Rows.Add(row);
			}

			return data;
		}

		/// <summary>
		/// Groups rows by the user name in column 0 and skips, with no message, any group whose
		/// name matches no user. Within a group, a row is dropped when column 2 (stratum id), 3
		/// (status name or number) or 9 (user quota) fails to parse; cells are read as strings.
		/// </summary>
		public void ImportOfflineUserQuotas(DataTable data, int clientId, int surveyId, int userId)
		{
			try
			{
				IEnumerable<IGrouping<object, DataRow>> grouped = data.AsEnumerable().GroupBy(row => row[0]);
				
				foreach (IGrouping<object, DataRow> grouping in grouped)
				{
					UserDTO offlineUser = DataContext.Current.User.GetUser(Convert.ToString(grouping.Key), true);

					if (offlineUser != null)
					{
						IEnumerable<UserStratumDTO> userStrata = grouping.Select(row =>
						{
							UserStratumDTO userStratum = null;
							int stratumId;
							QuotaStatus userStatus;
							int userQuota;

							if (int.TryParse(row.Field<string>(2), out stratumId) &&
								Enum.TryParse(row.Field<string>(3), out userStatus) &&
								int.TryParse(row.Field<string>(9), out userQuota))
							{
								userStratum = new UserStratumDTO
								{
									UserId = offlineUser.Id,
									StratumId = stratumId,
									UserStatus = (int)userStatus,
									UserObjective = userQuota
								};
							}

							return userStratum;
						}).Where(stratum => stratum != null);
					
						DataContext.Current.Quota[surveyId].UpdateUserStrata(userId, userStrata);
					}
				}

				// One calculation task is queued after all groups, even when no user matched.
				QuotasCalculationConfigDTO config = new QuotasCalculationConfigDTO(true);
				DataContext.Current.Quota[surveyId].CreateTaskForQuotaCalculation(userId, config);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, null);
				throw;
			}
		}

		/// <summary>
		/// Column positions match what ImportOfflineUserQuotas reads: 0 user name, 2 stratum id, 3
		/// status, 9 user quota.
		/// </summary>
		public DataTable ExportOfflineUserQuotas(int clientId, int surveyId)
		{
			QuotaSettingsDTO settings = DataContext.Current.Quota[surveyId].GetSettings();
			IEnumerable<UserStratumDTO> userStrata = DataContext.Current.Quota[surveyId].GetUserStrata();

			var data = new DataTable();

			DataColumnCollection columns = data.Columns;
			columns.Add(Labels.UserName);
			columns.Add(Labels.Position);     
			columns.Add(Labels.Stratum);
			columns.Add(Labels.Status);
			columns.Add(Labels.Criterion);
			columns.Add(Labels.Label);
			columns.Add(Labels.Quota);
			columns.Add(Labels.Completed);
			columns.Add(Labels.ToDo);
			columns.Add(Labels.UserQuota);
			columns.Add(Labels.UserCompleted);
			columns.Add(Labels.UserToDo);

			foreach(UserStratumDTO userStratum in userStrata)
			{
				int quotaQuantity = (settings.InPercent.GetValueOrDefault() ? userStratum.ObjectivePercentage : userStratum.Objective).GetValueOrDefault();

				var row = new object[]
				{
					userStratum.UserName,
					userStratum.Position,
					userStratum.StratumId,
					userStratum.UserStatusEnum,
					userStratum.Criterion,
					userStratum.Label,
					quotaQuantity,
					userStratum.Completed.GetValueOrDefault(),
					userStratum.ToDo.GetValueOrDefault(),
					userStratum.UserObjective,
					userStratum.UserCompleted.GetValueOrDefault(),
					userStratum.UserToDo
				};

				data.Rows.Add(row);
			}

			return data;
		}
	}
}
