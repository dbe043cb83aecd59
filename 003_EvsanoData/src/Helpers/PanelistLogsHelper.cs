/*
 * Copies pending panelist changes into the survey responses of every respondent linked to that
 * panelist. Changes are either panelist field edits or panelist attribute edits. Each public
 * Process method reads a batch of up to count unprocessed logs, applies only the newest log per
 * panelist and field or attribute, and marks every log in the batch as processed. It then saves
 * through the unit of work. The panelist-to-survey links and the per-survey lookups are cached for
 * the life of the instance, so each is computed at most once per helper. CleanModfiLogs deletes
 * processed logs of both kinds once they are older than the retention period.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.Panel;
using Torrira.Diagnostic;
using IUnitOfWork = Evsano.Model.Panel.IUnitOfWork;
using TransactionScopeOption = System.Transactions.TransactionScopeOption;
using Evsano.API.Panel;

namespace Evsano.Data.Helpers
{
	public class PanelistLogsHelper
	{
		/// <summary>
		/// SQL Server error number for a deadlock victim; the catch blocks below test ex.Number
		/// against this same value.
		/// </summary>
		public const int DeadlockErrorNumber = 1205;

		/// <summary>
		/// Supplies the log and association queries, and its SaveChanges persists the processed
		/// marks.
		/// </summary>
		private IUnitOfWork unitOfWork;

		private INormalExpressionEvaluator normalExpressionEvaluator;

		/// <summary>
		/// Upper bound on how many logs one Process call reads.
		/// </summary>
		private int count;

		private int clientId;

		/// <summary>
		/// Holds, per panelist id, the filtered survey/respondent links; once cached, later changes
		/// to those links are not seen by this instance.
		/// </summary>
		private ConcurrentDictionary<int, PanelistSurveyAssociationInfo[]> panelistAssociationInfosCache;

		private ConcurrentDictionary<int, bool> surveyAutoSyncOptionCache;

		private ConcurrentDictionary<int, string> surveyAutoSyncExclusionExpressionCache;

		/// <summary>
		/// Maps survey id to variable name to whether the questionnaire has that variable.
		/// </summary>
		private ConcurrentDictionary<int, ConcurrentDictionary<string, bool>> variableBySurveyCache;

		/// <summary>
		/// Maps survey id to variable name to whether that variable is personal data.
		/// </summary>
		private ConcurrentDictionary<int, ConcurrentDictionary<string, bool>> piiBySurveyCache;

		/// <summary>
		/// Only Attached or Detached panelists count. Rows such as (survey 10, respondent 1), (10,
		/// 2) and (20, 3) become {10: [1, 2]} and {20: [3]}. Surveys without auto-sync are then
		/// dropped and excluded respondents removed before the result is cached.
		/// </summary>
		private PanelistSurveyAssociationInfo[] GetPanelistAssociationInfo(int panelistId)
		{
			return panelistAssociationInfosCache.GetOrAdd(panelistId, delegate(int pid)
			{
				// Read uncommitted takes no shared locks, so this read does not wait on writers;
				// the scope is never completed, which is fine because it only reads.
				TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions
				{
					IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
				});
				PanelistRespondentAssociationInfo[] source;
				try
				{
					// ToArray runs the query here, while the read-uncommitted scope is still open.
					source = (from pr in unitOfWork.PanelistRespondents
						join p in unitOfWork.Panelists on pr.PanelistId equals p.Id
						where pr.PanelistId == pid && (p.Status == PanelistStatus.Attached || p.Status == PanelistStatus.Detached)
						select new PanelistRespondentAssociationInfo
						{
							SurveyId = pr.SurveyId,
							RespondentId = pr.RespondentId
						}).ToArray();
				}
				finally
				{
					if (transactionScope != null)
					{
						transactionScope.Dispose();
					}
				}
				PanelistSurveyAssociationInfo[] array = (from association in source.GroupBy((PanelistRespondentAssociationInfo pr) => pr.SurveyId, delegate(int surveyId, IEnumerable<PanelistRespondentAssociationInfo> surveyGroup)
					{
						return new PanelistSurveyAssociationInfo
						{
							SurveyId = surveyId,
							RespondentIds = surveyGroup.Select((PanelistRespondentAssociationInfo r) => r.RespondentId).ToArray()
						};
					})
					where IsAutoSyncSurveyEnabled(association.SurveyId)
					select association).ToArray();
				// Mutates the RespondentIds of the array's items in place, before the array is
				// stored in the cache.
				RemoveFilteredRespondents(array);
				return array;
			});
		}

		/// <summary>
		/// Archived, in-lab and deleted surveys are treated as disabled without loading the
		/// questionnaire; otherwise the questionnaire's auto-sync setting decides. The answer is
		/// cached per survey.
		/// </summary>
		private bool IsAutoSyncSurveyEnabled(int surveyId)
		{
			return surveyAutoSyncOptionCache.GetOrAdd(surveyId, delegate(int sid)
			{
				SurveyStatus surveyStatus = DataContext.Current.Survey.GetSurveyStatus(sid);
				if (surveyStatus == SurveyStatus.Archived || surveyStatus == SurveyStatus.InLab || surveyStatus == SurveyStatus.Deleted)
				{
					return false;
				}
				return DataContext.Current.Questionnaire.Get(sid).GetAutoSyncPanelData().IsEnabled;
			});
		}

		/// <summary>
		/// A null or empty cached expression means no respondent of that survey is excluded.
		/// </summary>
		private string AutoSyncExclusionExpression(int surveyId)
		{
			return surveyAutoSyncExclusionExpressionCache.GetOrAdd(surveyId, delegate(int sid)
			{
				string panelistAutoSyncExclusionExpression = DataContext.Current.Questionnaire.Get(sid).GetPanelistAutoSyncExclusionExpression();
				return panelistAutoSyncExclusionExpression;
			});
		}

		/// <summary>
		/// Drops every respondent for whom the survey's exclusion expression evaluates true. A
		/// survey whose respondents are all removed stays in the array with an empty list, so it
		/// still appears in UpdatedSurveys.
		/// </summary>
		private void RemoveFilteredRespondents(PanelistSurveyAssociationInfo[] infos)
		{
			PanelistSurveyAssociationInfo[] array = infos;
			foreach (PanelistSurveyAssociationInfo panelistSurveyAssociationInfo in array)
			{
				string expression = AutoSyncExclusionExpression(panelistSurveyAssociationInfo.SurveyId);
				if (!string.IsNullOrEmpty(expression))
				{
					panelistSurveyAssociationInfo.RespondentIds = panelistSurveyAssociationInfo.RespondentIds.Where((int respondentId) => !normalExpressionEvaluator.Evaluate(panelistSurveyAssociationInfo.SurveyId, respondentId, expression)).ToArray();
				}
			}
		}

		public PanelistLogsHelper(int clientId, IUnitOfWork UnitOfWork, INormalExpressionEvaluator normalExpressionEvaluator, int count)
		{
			this.clientId = clientId;
			unitOfWork = UnitOfWork;
			this.normalExpressionEvaluator = normalExpressionEvaluator;
			this.count = count;
			panelistAssociationInfosCache = new ConcurrentDictionary<int, PanelistSurveyAssociationInfo[]>();
			surveyAutoSyncOptionCache = new ConcurrentDictionary<int, bool>();
			surveyAutoSyncExclusionExpressionCache = new ConcurrentDictionary<int, string>();
			variableBySurveyCache = new ConcurrentDictionary<int, ConcurrentDictionary<string, bool>>();
			piiBySurveyCache = new ConcurrentDictionary<int, ConcurrentDictionary<string, bool>>();
			// Reads the Security property of this client's data context and discards it; only the
			// side effect of the access is kept.
			_ = DataContext.Get(clientId).Security;
		}

		public void ProcessPanelistModifLogs()
		{
			// Ordering by panelist and then newest first makes the first log seen for each
			// panelist and field the latest one in the batch.
			PanelistModifLog[] array = (from log in unitOfWork.PanelistModifLogs
				where log.ProcessedDateTime == (DateTime?)null
				orderby log.PanelistId, log.ModificationDateTime descending
				select log).Take(count).ToArray();
			// Local time used only for the elapsed-time log line.
			DateTime now = DateTime.Now;
			if (array.Count() > 0)
			{
				Logger.Info($" Processing {array.Count()} panelist modifications", 0, "System Task Update Panelist Surveys.");
			}
			// Keys look like "7_FirstName". If panelist 7 has FirstName logs at 10:05 and 10:00,
			// the 10:05 log is applied and the 10:00 log is only marked processed, with an empty
			// UpdatedSurveys. Deduplication holds only within this batch.
			HashSet<string> hashSet = new HashSet<string>();
			PanelistModifLog[] array2 = array;
			foreach (PanelistModifLog panelistModifLog in array2)
			{
				try
				{
					string text = $"{panelistModifLog.PanelistId}_{panelistModifLog.FieldName}";
					string updatedSurveys = "";
					if (!hashSet.Contains(text))
					{
						hashSet.Add(text);
						PanelistSurveyAssociationInfo[] panelistAssociationInfo = GetPanelistAssociationInfo(panelistModifLog.PanelistId);
						foreach (PanelistSurveyAssociationInfo panelistSurveyAssociationInfo in panelistAssociationInfo)
						{
							int[] respondentIds = panelistSurveyAssociationInfo.RespondentIds;
							foreach (int respondentId in respondentIds)
							{
								ProcessPanelistModifLog(panelistSurveyAssociationInfo.SurveyId, respondentId, panelistModifLog);
							}
						}
						// Records the survey ids written to as a comma list, for example "10,20".
						updatedSurveys = string.Join(",", panelistAssociationInfo.Select((PanelistSurveyAssociationInfo info) => info.SurveyId));
					}
					panelistModifLog.ProcessedDateTime = DateTime.UtcNow;
					panelistModifLog.UpdatedSurveys = updatedSurveys;
				}
				catch (SqlException ex)
				{
					// A deadlock leaves the log unprocessed so a later run can pick it up again,
					// while other SQL errors mark it processed. Both rethrow, ending the loop
					// before the final SaveChanges.
					if (ex.Number != 1205)
					{
						panelistModifLog.ProcessedDateTime = DateTime.UtcNow;
					}
					throw;
				}
				catch (Exception exception)
				{
					// Any non-SQL failure marks the log processed, logs the error, and moves on to
					// the next log.
					panelistModifLog.ProcessedDateTime = DateTime.UtcNow;
					Logger.Error(exception, $"Unable to processs panelist log for Panelist : {panelistModifLog.PanelistId}, Field : {panelistModifLog.FieldName}, ModifiedDate : {panelistModifLog.ModificationDateTime}");
				}
			}
			if (array.Count() > 0)
			{
				Logger.Info($"Processed {array.Count()} panelist modifications in {DateTime.Now.Subtract(now).TotalMilliseconds} ms", 0, "System Task Update Panelist Surveys.");
			}
			// One save persists all processed marks and UpdatedSurveys values for the batch.
			unitOfWork.SaveChanges();
		}

		public void ProcessPanelistAttributeModifLogs()
		{
			// Only attributes that still have a definition with EnableAutoUpdate set are picked
			// up.
			PanelistAttributeModifLog[] array = (from log in unitOfWork.PanelistAttributeModifLogs
				where log.AttributeDefinition != null && log.AttributeDefinition.EnableAutoUpdate && log.ProcessedDateTime == (DateTime?)null
				orderby log.PanelistId, log.ModificationDateTime descending
				select log).Take(count).ToArray();
			DateTime now = DateTime.Now;
			if (array.Count() > 0)
			{
				Logger.Info($"Processing {array.Count()} panelist attribute modifications", 0, "System Task Update Panelist Surveys.");
			}
			// Counts logs that reach the save check: the 50th, 100th and so on trigger an
			// intermediate save, so a later rethrown SQL error loses less work.
			int num = 1;
			HashSet<string> hashSet = new HashSet<string>();
			PanelistAttributeModifLog[] array2 = array;
			foreach (PanelistAttributeModifLog panelistAttributeModifLog in array2)
			{
				try
				{
					// Deduplication key uses the attribute name, for example "7_Income".
					string text = $"{panelistAttributeModifLog.PanelistId}_{panelistAttributeModifLog.AttributeDefinition.Name}";
					string updatedSurveys = "";
					if (!hashSet.Contains(text))
					{
						hashSet.Add(text);
						PanelistSurveyAssociationInfo[] panelistAssociationInfo = GetPanelistAssociationInfo(panelistAttributeModifLog.PanelistId);
						foreach (PanelistSurveyAssociationInfo panelistSurveyAssociationInfo in panelistAssociationInfo)
						{
							int[] respondentIds = panelistSurveyAssociationInfo.RespondentIds;
							foreach (int respondentId in respondentIds)
							{
								ProcessPanelistAttributeModifLog(panelistSurveyAssociationInfo.SurveyId, respondentId, panelistAttributeModifLog);
							}
						}
						updatedSurveys = string.Join(",", panelistAssociationInfo.Select((PanelistSurveyAssociationInfo info) => info.SurveyId));
					}
					panelistAttributeModifLog.ProcessedDateTime = DateTime.UtcNow;
					panelistAttributeModifLog.UpdatedSurveys = updatedSurveys;
					if (num++ % 50 == 0)
					{
						unitOfWork.SaveChanges();
					}
				}
				catch (SqlException ex)
				{
					if (ex.Number != 1205)
					{
						panelistAttributeModifLog.ProcessedDateTime = DateTime.UtcNow;
					}
					throw;
				}
				catch (Exception exception)
				{
					panelistAttributeModifLog.ProcessedDateTime = DateTime.UtcNow;
					// The definition may be null here, so the message falls back to the attribute
					// id.
					Logger.Error(exception, $"Unable to processs panelist attribute log for Panelist : {panelistAttributeModifLog.PanelistId}, Attribute : {(panelistAttributeModifLog.AttributeDefinition != null ? panelistAttributeModifLog.AttributeDefinition.Name : panelistAttributeModifLog.AttributeId.ToString())}, ModifiedDate : {panelistAttributeModifLog.ModificationDateTime}");
				}
			}
			if (array.Count() > 0)
			{
				Logger.Info($"Processed {array.Count()} panelist attribute modifications in {DateTime.Now.Subtract(now).TotalMilliseconds} ms", 0, "System Task Update Panelist Surveys.");
			}
			unitOfWork.SaveChanges();
		}

		/// <summary>
		/// Five built-in fields, upper-cased, are written as survey variables, but only when the
		/// survey defines a variable of that name. Any other field name is passed with its original
		/// casing to UpdateRespondentField.
		/// </summary>
		private void ProcessPanelistModifLog(int surveyId, int respondentId, PanelistModifLog unprocessedLog)
		{
			string text = unprocessedLog.FieldName.ToUpperInvariant();
			if (text == "FIRSTNAME" || text == "LASTNAME" || text == "GENDER" || text == "DATEOFBIRTH" || text == "USERNAME")
			{
				if (HasSurveyVariableName(surveyId, text))
				{
					// Panel data is written over the survey-side value (an older change is
					// refused by OverwriteResponse); quotas and the respondent's modification
					// time follow it.
					DataContext.Current.Respondent.Get(surveyId).OverwriteResponse(0, respondentId, text, unprocessedLog.NewValue, unprocessedLog.ModificationDateTime, true, true, VariableIsPII(surveyId, text));
				}
			}
			else
			{
				DataContext.Current.Respondent.Get(surveyId).UpdateRespondentField(respondentId, unprocessedLog.FieldName, unprocessedLog.NewValue, unprocessedLog.ModificationDateTime);
			}
		}

		/// <summary>
		/// The batch query already requires a definition, so the warning branch only runs for
		/// callers passing a log without one.
		/// </summary>
		private void ProcessPanelistAttributeModifLog(int surveyId, int respondentId, PanelistAttributeModifLog unprocessedLog)
		{
			if (unprocessedLog.AttributeDefinition != null)
			{
				if (HasSurveyVariableName(surveyId, unprocessedLog.AttributeDefinition.Name))
				{
					DataContext.Current.Respondent.Get(surveyId).OverwriteResponse(0, respondentId, unprocessedLog.AttributeDefinition.Name, unprocessedLog.NewValue, unprocessedLog.ModificationDateTime, true, true, VariableIsPII(surveyId, unprocessedLog.AttributeDefinition.Name));
				}
			}
			else
			{
				Logger.Warning($"Panelist attribute modification log ignored because attribute id {unprocessedLog.AttributeId} cannot be found.", 0, "System Task Update Panelist Surveys.");
			}
		}

		/// <summary>
		/// A variable id greater than zero counts as present. The result is cached per survey and
		/// per name exactly as passed, so differently cased names are looked up separately.
		/// </summary>
		private bool HasSurveyVariableName(int surveyId, string attributeName)
		{
			ConcurrentDictionary<string, bool> orAdd = variableBySurveyCache.GetOrAdd(surveyId, (int sId) => new ConcurrentDictionary<string, bool>());
			return orAdd.GetOrAdd(attributeName, delegate(string attr)
			{
				int variableIdByName = DataContext.Current.Questionnaire.Get(surveyId).GetVariableIdByName(attr);
				return variableIdByName > 0;
			});
		}

		/// <summary>
		/// The name is upper-cased before it is matched against the survey's personal variables,
		/// but it is cached under its original casing.
		/// </summary>
		private bool VariableIsPII(int surveyId, string attributeName)
		{
			ConcurrentDictionary<string, bool> orAdd = piiBySurveyCache.GetOrAdd(surveyId, (int sId) => new ConcurrentDictionary<string, bool>());
			return orAdd.GetOrAdd(attributeName, (string attr) => DataContext.Current.Questionnaire[surveyId, 0].GetPersonalVariables().Contains(attr.ToUpperInvariant()));
		}

		/// <summary>
		/// Uses the clientId argument, not the field. In SQL Server, subtracting an integer from a
		/// datetime subtracts days, so 30 deletes rows processed more than 30 days ago. Rows whose
		/// ProcessedDateTime is NULL never match and are kept.
		/// </summary>
		public void CleanModfiLogs(int clientId, int daysOfRetention)
		{
			using (SqlConnection sqlConnection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(clientId)))
			{
				sqlConnection.Open();
				// Attribute logs are deleted first, on the same open connection as the field logs;
				// the timeout comes from configuration and defaults to 900 seconds.
				using (SqlCommand sqlCommand = new SqlCommand("DELETE [PanelistAttributeModifLogs] WHERE ProcessedDateTime < GETUTCDATE() - @daysOfRetention", sqlConnection))
				{
					sqlCommand.CommandType = System.Data.CommandType.Text;
					sqlCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
					sqlCommand.Parameters.AddWithValue("@daysOfRetention", daysOfRetention);
					sqlCommand.ExecuteNonQuery();
				}
				using (SqlCommand sqlCommand2 = new SqlCommand("DELETE [PanelistModifLogs] WHERE ProcessedDateTime < GETUTCDATE() - @daysOfRetention", sqlConnection))
				{
					sqlCommand2.CommandType = System.Data.CommandType.Text;
					sqlCommand2.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
					sqlCommand2.Parameters.AddWithValue("@daysOfRetention", daysOfRetention);
					sqlCommand2.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// One row per panelist-respondent link, before grouping.
		/// </summary>
		private class PanelistRespondentAssociationInfo
		{
			public int SurveyId { get; set; }

			public int RespondentId { get; set; }
		}

		/// <summary>
		/// Links grouped by survey; RespondentIds is the list that the exclusion filter trims.
		/// </summary>
		private class PanelistSurveyAssociationInfo
		{
			public int SurveyId { get; set; }

			public int[] RespondentIds { get; set; }
		}
	}
}
