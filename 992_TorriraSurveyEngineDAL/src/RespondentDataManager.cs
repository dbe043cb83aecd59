/*
 * Loads and saves survey respondents through SQL Server stored procedures. It creates respondents,
 * reads a respondent with an optional latest history row, and persists answers, activity, contact
 * and appointment changes, history, displayed and traversed lists, block matrices and randomized
 * display orders. Each public method opens its own connection from the data source and runs
 * commands through that source's CommandExecutor. Multi-step writes use explicit SqlTransactions
 * or a transactional executor that queues commands and runs them as one batch. The isolation level
 * is read from configuration each time it is needed. UpdateRespondent runs a fixed sequence:
 * answers, then activity, then optional contact changes, then history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.CommandExecutor;
using Torrira.Diagnostic;
using Evsano.Model;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Entities;
using Evsano.API.Panel;
using Evsano.API.Panel.Enums;
using Evsano.API.SurveyEngine;
using Microsoft.SqlServer.Server;
using Torrira.SurveyEngine.DAL.Panel;

namespace Torrira.SurveyEngine.DAL
{
	#region RespondentDataManager

	/// <summary>
	/// Answer reads check the base class first (base.GetAnswer) and fall back to the database.
	/// Answer writes are queued from respondent.CurrentAnswers when UpdateRespondent runs. The
	/// protected virtual update methods take a transaction that the public caller opened, so a
	/// subclass can override the SQL while keeping the commit, rollback and logging handling.
	/// </summary>
	public class RespondentDataManager : BaseRespondentDataManager
	{
		/// <summary>
		/// Static, so every instance shares it. UpdateRespondentAnswers passes it to
		/// ExecuteTransaction. The display-order batch instead calls the parameterless
		/// ExecuteTransaction overload.
		/// </summary>
		private static readonly IReExecuteOptions updateRespondentAnswersReExecuteOptions = new TimeoutReExecuteOptions(DefaultReExecuteOptions.Instance);

		/// <summary>
		/// Source of connections, of the CommandExecutor that runs every command, and of
		/// ConvertDbValue, which turns raw column values into typed values.
		/// </summary>
		protected BaseSQLDataSource dataSource;
		/// <summary>
		/// Sent as the project parameter when a history row is created and with every answer row
		/// that is written.
		/// </summary>
		protected int projectId;
		protected readonly int version;

		public RespondentDataManager(IRespondentDataProvider respondentDataProvider, BaseSQLDataSource dataSource, ISurveyProjectSettings projectInfo)
			: base(respondentDataProvider,projectInfo)
		{
			this.dataSource = dataSource;
			// Both are int values copied once here, so later changes to projectInfo do not reach
			// this manager.
			this.projectId = projectInfo.Id;
			this.version = projectInfo.Version;
		}

		/// <summary>
		/// The stored procedure is given only the mask. The generated pin is read back from the
		/// second result column, because CreateRespondentFromQuery receives a null pin.
		/// </summary>
		public override ISurveyRespondent NewRespondent(string autoGeneratePinMask)
		{
			Logger.Trace("Initializing");
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_CreateNewRespondent", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@AutoGeneratePinMask", autoGeneratePinMask));

				conn.Open();
				// The connection must already be open, because CreateRespondentFromQuery executes
				// the command directly.
				return CreateRespondentFromQuery(cmd, null);
			}
		}

		/// <summary>
		/// The caller chooses the pin. The non-empty pin argument then overrides whatever the
		/// procedure returns in column 1.
		/// </summary>
		public override ISurveyRespondent NewRespondentWithPin(string pin)
		{
			Logger.Trace("Initializing");
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_CreateNewRespondentWithPin", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@pin", pin));

				conn.Open();
				return CreateRespondentFromQuery(cmd, pin);
			}
		}



		/// <summary>
		/// Executes the prepared command and maps only the first row: column 0 is the id and column
		/// 1 is the pin. Example: pin "ABC" with column 1 "X7" gives Pin "ABC"; pin null with
		/// column 1 "X7" gives Pin "X7". If the procedure returns no row, Id and Pin keep their
		/// defaults, but the object is still marked active and given an empty history.
		/// </summary>
		private RespondentData CreateRespondentFromQuery(SqlCommand cmd, string pin)
		{
			RespondentData respondent = new RespondentData();

			using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					respondent.Id = Convert.ToInt32(reader[0]);
					// An empty pin string counts as absent, so in that case column 1 is used as
					// well.
					respondent.Pin = !string.IsNullOrEmpty(pin) ? pin : reader[1].ToString();
				}
			}

			// These are set whether or not a row was read, so a new respondent never has a null
			// Historic.
			respondent.IsActive = true;
			respondent.Historic = new RespondentHistory();

			return respondent;
		}

		/// <summary>
		/// Returns null when no row matches, because ReadRespondent only builds an object after a
		/// successful Read. Passing readLastHistory as true costs one extra query on a second
		/// connection.
		/// </summary>
		public override ISurveyRespondent GetRespondent(int id, bool readLastHistory)
		{
			Logger.Trace("GetRespondent id={0}", id);
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentById", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentId", id));

				conn.Open();
				using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
				{
					// The reader is still open while ReadRespondent runs. GetRespondentHistory
					// therefore opens its own connection rather than reusing this one, which is
					// busy with the open reader.
					return ReadRespondent(reader, readLastHistory);
				}
			}
		}

		public override ISurveyRespondent GetRespondent(string pin, bool readLastHistory)
		{
			Logger.Trace("GetRespondent pin={0}", pin);
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentByPin", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentPin", pin));

				conn.Open();
				using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
				{
					return ReadRespondent(reader, readLastHistory);
				}
			}
		}

		/// <summary>
		/// Maps the first row of a respondent result set and returns null if there is none. The
		/// concrete type depends on PanelistId. Example: PanelistId 42 with SampleId 7 gives
		/// PanelistData(42, 7), while a PanelistId of 0 or less gives a plain RespondentData.
		/// Column names are fixed here, so the procedures that feed this method must all return the
		/// same column set.
		/// </summary>
		private ISurveyRespondent ReadRespondent(SqlDataReader reader, bool readLastHistory)
		{
			Logger.Trace("ReadRespondent");
			RespondentData respondent = null;
			if (reader.Read())
			{
				int panelistId = dataSource.ConvertDbValue<int>(reader["PanelistId"]);
				if(panelistId>0)
					respondent = new PanelistData(panelistId, dataSource.ConvertDbValue<int>(reader["SampleId"]));
				else
					respondent = new RespondentData();

				// Parsed from text rather than converted. A DBNull id becomes an empty string, and
				// int.Parse throws FormatException on it.
				respondent.Id = int.Parse(reader["ResRespondent"].ToString());
				respondent.CommandCenterId = dataSource.ConvertDbValue<int>(reader["CommandCenterId"]);

				// Id must be assigned before this point, because the history lookup is keyed on
				// it.
				if (readLastHistory)
					respondent.Historic = GetRespondentHistory(respondent.Id);
				else
					respondent.Historic = new RespondentHistory();

				// Disposition is stored as a byte and cast straight to the enum.
				// UpdateRespondentActivity writes it back with the opposite byte cast.
				respondent.SetDispositionCode((DispositionCode)dataSource.ConvertDbValue<byte>(reader["ResDisposition"]));
				// Lowercased with the invariant culture, so "EN" is read as "en" whatever the
				// server culture is.
				respondent.Language = reader["ResLanguageCode"].ToString().ToLowerInvariant();
				respondent.TimeZone = reader["ResTimeZone"].ToString();

				respondent.IsActive = dataSource.ConvertDbValue<bool>(reader["ResActive"]);
				respondent.IsBlocked = dataSource.ConvertDbValue<bool>(reader["ResBlocked"]);
				respondent.LastCompletedQuestion = dataSource.ConvertDbValue<int>(reader["ResLastCompletedQuestion"]);
				respondent.LastCompletedQuestionName = reader["ResLastCompletedQuestionName"].ToString();
				respondent.Pin = reader["ResPIN"].ToString();
				respondent.Email = reader["ResEmail"].ToString();
				respondent.Phone = reader["ResPhone"].ToString();
				respondent.AccessCount = dataSource.ConvertDbValue<int>(reader["ResCallCount"]);
				respondent.HasLicenseTicket = dataSource.ConvertDbValue<bool>(reader["ResAcquiredLicense"]);
				respondent.AccessExpiration = dataSource.ConvertDbValue<DateTime?>(reader["AccessExpirationDate"]);
				respondent.RetakesSurveyWithoutLicenseTicket = dataSource.ConvertDbValue<bool>(reader["ResRetakesSurveyWithoutLicenseTicket"]);
				respondent.LicenseAcquiredSession = dataSource.ConvertDbValue<int?>(reader["ResLicenseAcquiredSession"]);
			}

			return respondent;
		}

		/// <summary>
		/// Runs the transactional overload inside its own transaction. A SqlException is logged and
		/// rolled back, and it is not rethrown, so callers cannot tell that the write failed. An
		/// InvalidOperationException from Commit is only logged. Any other exception type
		/// propagates after the finally block runs.
		/// </summary>
		public override void UpdateRespondentDisplayedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds)
		{
			Logger.Trace("UpdateRespondentDisplayedQuestions respondentId={0}", respondent.Id);
			using (SqlConnection connection = dataSource.GetSqlConnection())
			{
				connection.Open();
				try
				{
					// The isolation level is ReadCommitted unless configuration turns on
					// serializable transactions.
					SqlTransaction transaction = connection.BeginTransaction(GetTransactionIsolationLevel());
					try
					{
						UpdateRespondentDisplayedQuestions(transaction, respondent, matrix, questionsIds);

						try
						{
							transaction.Commit();
						}
						catch (InvalidOperationException ioe)
						{
							Logger.Error(ioe, "Error commiting transaction for update respondent {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
						}
					}
					catch (SqlException sqlDbEx)
					{
						Logger.Error(sqlDbEx, "Error updating respondent {0};\r\n RespondentId: {1}\r\n", string.Format("{0} -- Error Code : {1}", sqlDbEx.Message, sqlDbEx.ErrorCode), respondent.Id);
						try
						{
							transaction.Rollback();
						}
						catch (Exception exRollback)
						{
							Logger.Error(exRollback, "Unable to rollback transaction for Update Respondent.");
						}
					}
				}
				finally
				{
					// https://stackoverflow.com/a/22513830
					if (GetTransactionIsolationLevel() == IsolationLevel.Serializable)
						using (SqlTransaction _ = connection.BeginTransaction(IsolationLevel.ReadCommitted))
							_.Commit();
				}
			}
		}

		/// <summary>
		/// Same transaction and error handling as UpdateRespondentDisplayedQuestions, but it writes
		/// variable names instead of question ids.
		/// </summary>
		public override void UpdateRespondentDisplayedVariables(ISurveyRespondent respondent, int matrix, List<string> variableNames)
		{
			Logger.Trace("UpdateRespondentDisplayedVariables respondentId={0}", respondent.Id);
			using (SqlConnection connection = dataSource.GetSqlConnection())
			{
				connection.Open();
				try
				{
					SqlTransaction transaction = connection.BeginTransaction(GetTransactionIsolationLevel());
					try
					{
						// The protected overload builds a single string from the names and sends
						// it to the stored procedure.
						UpdateRespondentDisplayedVariables(transaction, respondent, matrix, variableNames);

						try
						{
							transaction.Commit();
						}
						catch (InvalidOperationException ioe)
						{
							Logger.Error(ioe, "Error commiting transaction for update respondent {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
						}
					}
					catch (SqlException sqlDbEx)
					{
						Logger.Error(sqlDbEx, "Error updating respondent {0};\r\n RespondentId: {1}\r\n", string.Format("{0} -- Error Code : {1}", sqlDbEx.Message, sqlDbEx.ErrorCode), respondent.Id);
						try
						{
							transaction.Rollback();
						}
						catch (Exception exRollback)
						{
							Logger.Error(exRollback, "Unable to rollback transaction for Update Respondent.");
						}
					}
				}
				finally
				{
					// https://stackoverflow.com/a/22513830
					if (GetTransactionIsolationLevel() == IsolationLevel.Serializable)
						using (SqlTransaction _ = connection.BeginTransaction(IsolationLevel.ReadCommitted))
							_.Commit();
				}
			}
		}

		/// <summary>
		/// Same transaction and error handling as the displayed-questions update, applied to the
		/// traversed-questions procedure.
		/// </summary>
		public override void UpdateRespondentTraversedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds)
		{
			Logger.Trace("UpdateRespondentTraversedQuestions respondentId={0}", respondent.Id);
			using (SqlConnection connection = dataSource.GetSqlConnection())
			{
				connection.Open();
				try
				{
					SqlTransaction transaction = connection.BeginTransaction(GetTransactionIsolationLevel());
					try
					{
						UpdateRespondentTraversedQuestions(transaction, respondent, matrix, questionsIds);

						try
						{
							transaction.Commit();
						}
						catch (InvalidOperationException ioe)
						{
							Logger.Error(ioe, "Error commiting transaction for update respondent traversed questions {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
						}
					}
					catch (SqlException sqlDbEx)
					{
						Logger.Error(sqlDbEx, "Error updating respondent traversed questions {0};\r\n RespondentId: {1}\r\n", string.Format("{0} -- Error Code : {1}", sqlDbEx.Message, sqlDbEx.ErrorCode), respondent.Id);
						try
						{
							transaction.Rollback();
						}
						catch (Exception exRollback)
						{
							Logger.Error(exRollback, "Unable to rollback transaction for Update Respondent traversed questions.");
						}
					}
				}
				finally
				{
					// https://stackoverflow.com/a/22513830
					if (GetTransactionIsolationLevel() == IsolationLevel.Serializable)
						using (SqlTransaction _ = connection.BeginTransaction(IsolationLevel.ReadCommitted))
							_.Commit();
				}
			}
		}

		/// <summary>
		/// This is an iterator, so nothing runs until the result is enumerated. The connection is
		/// opened at the first MoveNext and stays open until enumeration finishes or the enumerator
		/// is disposed. Enumerating the result twice runs the query twice.
		/// </summary>
		public override IEnumerable<IRespondentDisplayedQuestion> GetRespondentDisplayedQuestions(ISurveyRespondent respondent)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentDisplayedQuestions", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));

				conn.Open();
				using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						// Each row yields one (QuestionId, Matrix) pair. No de-duplication is done
						// here.
						yield return new RespondentDisplayedQuestion(dataSource.ConvertDbValue<int>(reader["QuestionId"]), dataSource.ConvertDbValue<int>(reader["Matrix"]));
					}
				}
			}
		}

		/// <summary>
		/// A lazy iterator like GetRespondentDisplayedQuestions. The connection lives as long as
		/// the enumeration does.
		/// </summary>
		public override IEnumerable<IRespondentDisplayedVariable> GetRespondentDisplayedVariables(ISurveyRespondent respondent)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentDisplayedVariables", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));

				conn.Open();
				using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						yield return new RespondentDisplayedVariable(dataSource.ConvertDbValue<string>(reader["VariableName"]), dataSource.ConvertDbValue<int>(reader["Matrix"]));
					}
				}
			}
		}

		/// <summary>
		/// Writes the whole respondent in stages on one connection: answers, then activity, then
		/// email, phone, pin and appointment if any of them changed, then history. Each stage after
		/// the answers has its own transaction. A SqlException in one stage is logged and rolled
		/// back, and the next stage still runs, so earlier stages stay committed.
		/// </summary>
		public override void UpdateRespondent(ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondent respondentId={0}", respondent.Id);
			using (SqlConnection connection = dataSource.GetSqlConnection())
			{
				connection.Open();

                // Update answers first
                this.UpdateRespondentAnswers(connection, respondent);

				try
				{
					// Activity gets its own transaction, so a failure here does not undo the
					// answers that were already written.
					SqlTransaction transaction = connection.BeginTransaction(GetTransactionIsolationLevel());
					try
					{
						UpdateRespondentActivity(transaction, respondent);

						try
						{
							transaction.Commit();
						}
						catch (InvalidOperationException ioe)
						{
							Logger.Error(ioe, "Error commiting transaction for update respondent {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
						}
					}
					catch (SqlException sqlDbEx)
					{
						Logger.Error(sqlDbEx, "Error updating respondent {0};\r\n RespondentId: {1}\r\n", string.Format("{0} -- Error Code : {1}", sqlDbEx.Message, sqlDbEx.ErrorCode), respondent.Id);
						try
						{
							transaction.Rollback();
						}
						catch (Exception exRollback)
						{
							Logger.Error(exRollback, "Unable to rollback transaction for Update Respondent.");
						}
					}

					// The second transaction is opened only when at least one change flag is set.
					if (respondent.EmailChanged || respondent.PinChanged || respondent.PhoneChanged || respondent.AppointmentChanged)
					{
						// Email, phone, pin and appointment share this one transaction, in that
						// order. A SqlException in any of them rolls back all the contact changes
						// made in this call.
						transaction = connection.BeginTransaction(GetTransactionIsolationLevel());
						try
						{
							if (respondent.EmailChanged)
								UpdateRespondentEmail(transaction, respondent);
							if (respondent.PhoneChanged)
								UpdateRespondentPhone(transaction, respondent);
							if (respondent.PinChanged)
								UpdateRespondentPin(transaction, respondent);
							if (respondent.AppointmentChanged)
								UpdateRespondentAppointment(transaction, respondent);

							try
							{
								transaction.Commit();
							}
							catch (InvalidOperationException ioe)
							{
								Logger.Error(ioe, "Error commiting transaction for update respondent pin or email {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
							}
						}
						catch (SqlException sqlDbEx)
						{
							Logger.Error(sqlDbEx, "Error updating respondent pin or email{0};\r\n RespondentId: {1}\r\n", string.Format("{0} -- Error Code : {1}", sqlDbEx.Message, sqlDbEx.ErrorCode), respondent.Id);
							try
							{
								transaction.Rollback();
							}
							catch (Exception exRollback)
							{
								Logger.Error(exRollback, "Unable to rollback transaction for Update Respondent pin or email.");
							}
						}
					}

					// History always uses ReadCommitted, whatever the configured isolation level.
					// It runs even if the activity or contact stages failed and were rolled back.
					transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
					try
					{
						// Writes the values currently held in respondent.Historic, plus the
						// respondent's email and phone.
						UpdateRespondentHistory(transaction, respondent);

						try
						{
							transaction.Commit();
						}
						catch (InvalidOperationException ioe)
						{
							Logger.Error(ioe, "Error commiting transaction for update history {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
						}
					}
					catch (SqlException sqlDbEx)
					{
						Logger.Error(sqlDbEx, "Error updating respondent history {0};\r\n RespondentId: {1}\r\n", string.Format("{0} -- Error Code : {1}", sqlDbEx.Message, sqlDbEx.ErrorCode), respondent.Id);
						try
						{
							transaction.Rollback();
						}
						catch (Exception exRollback)
						{
							Logger.Error(exRollback, "Unable to rollback transaction for Update Respondent history.");
						}
					}
				}
				finally
				{
					// This is a work around for a deadlock detected on SQL Server
					// During execution a random exception occurs for a SqlConnection.BeginTransaction
					// is identified as a commited transaction being picked up during a serializable transacation
					// This forces the ongoing serializable transaction to commit
					// Details information can be found here : https://stackoverflow.com/a/22513830
					if (GetTransactionIsolationLevel() == IsolationLevel.Serializable)
						using (SqlTransaction _ = connection.BeginTransaction(IsolationLevel.ReadCommitted))
							_.Commit();
				}
			}
		}

		/// <summary>
		/// A single command with no transaction, committed as soon as it runs.
		/// </summary>
		public override void UpdateRespondentOnlineStatus(ISurveyRespondent respondent, bool isOnline)
		{
			Logger.Trace("UpdateRespondentOnlineStatus respondentId={0}", respondent.Id, isOnline);
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentOnlineStatus", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@ResOnline", isOnline));

				conn.Open();
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Writes only the completed flag and the disposition. The transaction is in a using block,
		/// so a SqlException from ExecuteNonQuery is not caught here. Disposing the uncommitted
		/// SqlTransaction rolls it back, and the exception then propagates.
		/// </summary>
		public override void UpdateRespondentDispositionOnly(ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentDispositionOnly respondentId={0} isCompleted={1}", respondent.Id, respondent.IsCompleted);
			using (SqlConnection connection = dataSource.GetSqlConnection())
			{
				connection.Open();
				try
				{
					using (SqlTransaction transaction = connection.BeginTransaction(GetTransactionIsolationLevel()))
					using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentDisposition", connection, transaction))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
						cmd.Parameters.Add(new SqlParameter("@ResCompleted", respondent.IsCompleted));
						// Sent as a byte, matching the way ReadRespondent reads ResDisposition.
						cmd.Parameters.Add(new SqlParameter("@ResDisposition", (byte)respondent.DispositionCode));
						dataSource.CommandExecutor.ExecuteNonQuery(cmd);

						try
						{
							transaction.Commit();
						}
						catch (InvalidOperationException ioe)
						{
							Logger.Error(ioe, "Error commiting transaction for UpdateRespondentDispositionOnly {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", ioe.Message), respondent.Id);
						}
					}
				}
				finally
				{
					// https://stackoverflow.com/a/22513830
					if (GetTransactionIsolationLevel() == IsolationLevel.Serializable)
						using (SqlTransaction _ = connection.BeginTransaction(IsolationLevel.ReadCommitted))
							_.Commit();
				}
			}
		}

		/// <summary>
		/// Called by UpdateRespondent inside its activity transaction. The command must be enlisted
		/// in that transaction because the connection has one open.
		/// </summary>
		protected virtual void UpdateRespondentActivity(SqlTransaction transaction, ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentActivity respondentId={0}", respondent.Id);
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentActivity", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				// Null language and time zone are sent as empty strings rather than as NULL.
				cmd.Parameters.Add(new SqlParameter("@ResLanguageCode", respondent.Language ?? string.Empty));
				cmd.Parameters.Add(new SqlParameter("@ResTimeZone", respondent.TimeZone ?? string.Empty));
				cmd.Parameters.Add(new SqlParameter("@ResLastCompletedQuestion", respondent.LastCompletedQuestion));
				cmd.Parameters.Add(new SqlParameter("@ResLastCompletedQuestionName", respondent.LastCompletedQuestionName));
				cmd.Parameters.Add(new SqlParameter("@ResDisposition", (byte)respondent.DispositionCode));
				cmd.Parameters.Add(new SqlParameter("@ResCompleted", respondent.IsCompleted));
				// The same disposition byte is sent twice, once as @ResDisposition and once as
				// @ResCodeResult.
				cmd.Parameters.Add(new SqlParameter("@ResCodeResult", (byte)respondent.DispositionCode));
				cmd.Parameters.Add(new SqlParameter("@ResCallCount", respondent.AccessCount));
				cmd.Parameters.Add(new SqlParameter("@ResAcquiredLicense", respondent.HasLicenseTicket));
				cmd.Parameters.Add(new SqlParameter("@SimulationId", respondent.SimulationId));
				cmd.Parameters.Add(new SqlParameter("@ResRetakesSurveyWithoutLicenseTicket", respondent.RetakesSurveyWithoutLicenseTicket));
				cmd.Parameters.Add(new SqlParameter("@ResLicenseAcquiredSession", respondent.LicenseAcquiredSession ?? null));

				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// The procedure receives one string rather than a table. Example: ids [12, 15] become
		/// "('12'), ('15')". An empty list becomes an empty string.
		/// </summary>
		protected virtual void UpdateRespondentDisplayedQuestions(SqlTransaction transaction, ISurveyRespondent respondent, int matrix, List<int> questionsIds)
		{
			string questionsValues = string.Join(", ", questionsIds.Select(id => string.Format("('{0}')", id)).ToArray());
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentDisplayedQuestions", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@QuestionIds", questionsValues));
				cmd.Parameters.Add(new SqlParameter("@Matrix", matrix));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		protected virtual void UpdateRespondentDisplayedVariables(SqlTransaction transaction, ISurveyRespondent respondent, int matrix, List<string> variableNames)
		{
			// Each name is wrapped in ('...') exactly as given. Example: ["Q1", "Q2"] becomes
			// "('Q1'), ('Q2')".
			string questionsValues = string.Join(", ", variableNames.Select(id => "('" + id + "')").ToArray());
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentDisplayedVariables", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@VariableNames", questionsValues));
				cmd.Parameters.Add(new SqlParameter("@Matrix", matrix));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		protected virtual void UpdateRespondentTraversedQuestions(SqlTransaction transaction, ISurveyRespondent respondent, int matrix, List<int> questionsIds)
		{
			// Same encoding as the displayed-questions list. For example, [3] becomes "('3')".
			string questionsValues = string.Join(", ", questionsIds.Select(id => string.Format("('{0}')", id)).ToArray());
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentTraversedQuestions", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@QuestionIds", questionsValues));
				cmd.Parameters.Add(new SqlParameter("@Matrix", matrix));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Inserts a history row using the manager's projectId and the request data held on the
		/// respondent. Device fields are sent with fixed SQL types, and both location parameters
		/// are always NULL at creation. A distributionId of 0 or less is stored as NULL. Example: 0
		/// gives NULL and 5 gives 5.
		/// </summary>
		public override void CreateNewRespondentHistory(ISurveyRespondent respondent, Device device, int distributionId)
		{
			Logger.Trace("CreateNewRespondentHistory respondentId={0} projectId={1}", respondent.Id, projectId);
			using (SqlConnection connection = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_CreateNewRespondentHistory", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@vcRespondentId", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@iprojectId", projectId));
				cmd.Parameters.Add(new SqlParameter("@nvcIpAddress", respondent.IpAddress));
				cmd.Parameters.Add(new SqlParameter("@nvcUserAgent", respondent.UserAgent));
				cmd.Parameters.Add(new SqlParameter("@nvcReferrer", respondent.HttpReferrer));
				cmd.Parameters.Add("@DeviceType", SqlDbType.TinyInt).Value = device.Type;
				cmd.Parameters.Add("@DeviceOs", SqlDbType.TinyInt).Value = device.OS;
				// NVarChar(20) parameters. Longer version strings are handled by SqlClient and the
				// server according to that declared size.
				cmd.Parameters.Add("@DeviceOsVersion", SqlDbType.NVarChar, 20).Value = device.OSVersion;
				cmd.Parameters.Add("@DeviceBrowser", SqlDbType.TinyInt).Value = device.Browser;
				cmd.Parameters.Add("@DeviceBrowserVersion", SqlDbType.NVarChar, 20).Value = device.BrowserVersion;
				cmd.Parameters.Add("@LocationLongitude", SqlDbType.Decimal).Value = DBNull.Value;
				cmd.Parameters.Add("@LocationLatitude", SqlDbType.Decimal).Value = DBNull.Value;
				var distributionIdParameter = new SqlParameter("@DistributionId", SqlDbType.Int);
				if (distributionId > 0) distributionIdParameter.Value = distributionId; else distributionIdParameter.Value = DBNull.Value;
				cmd.Parameters.Add(distributionIdParameter);
				
				connection.Open();
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Reads the latest history row. If there is none, it returns a new RespondentHistory with
		/// default values, never null.
		/// </summary>
		protected virtual IRespondentHistory GetRespondentHistory(int respondentId)
		{
			Logger.Trace("GetRespondentHistory respondentId={0}", respondentId);
			IRespondentHistory respHistory = new RespondentHistory();
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetLastRespondentHistory", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@vcRespondentId", respondentId));

				conn.Open();
				using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
				{
					if (reader.Read())
					{
						respHistory.LogCount = dataSource.ConvertDbValue<int>(reader["HisCallNumber"]);
						respHistory.PreviousAccessDate = dataSource.ConvertDbValue<DateTime>(reader["HisPreviousCallDate"]);
						respHistory.AccessDate = dataSource.ConvertDbValue<DateTime>(reader["HisCallDate"]);
						respHistory.StartQuestion = reader["HisStartQuestion"].ToString();
						respHistory.LastCompletedQuestion = reader["HisEndQuestion"].ToString();
						respHistory.DistributionId = dataSource.ConvertDbValue<int>(reader["DistributionId"]);
						// The column is optional in the result set. When it is absent,
						// LastDisplayedQuestionName keeps its default value.
						if (reader.HasColumn("HisLastDisplayedQuestionName"))
							respHistory.LastDisplayedQuestionName = reader["HisLastDisplayedQuestionName"].ToString();
						int valueCode = 0;
						// TryParse leaves valueCode at 0 when the text is not a number, so an
						// empty or DBNull HisResult gives disposition 0. Example: "3" gives
						// (DispositionCode)3.
						int.TryParse(reader["HisResult"].ToString(), out valueCode);
						respHistory.DispositionCode = (DispositionCode)(byte)valueCode;
					}
				}
			}
			return respHistory;
		}

		/// <summary>
		/// Uses the values held in respondent.Historic, not values read from the database. Empty
		/// strings stand in for null start and end questions, email and phone.
		/// </summary>
		protected virtual void UpdateRespondentHistory(SqlTransaction transaction, ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentHistory respondentId={0}", respondent.Id);
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentHistory", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@vcRespondentId", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@vcStartQuestion", respondent.Historic.StartQuestion ?? string.Empty));
				cmd.Parameters.Add(new SqlParameter("@vcEndQuestion", respondent.Historic.LastCompletedQuestion ?? string.Empty));

				cmd.Parameters.Add(new SqlParameter("@vcEmail", respondent.Email ?? string.Empty));
				cmd.Parameters.Add(new SqlParameter("@vcPhone", respondent.Phone ?? string.Empty));

				cmd.Parameters.Add(new SqlParameter("@vcResult", (byte)respondent.Historic.DispositionCode));

				// Falls back to StartQuestion when no last displayed question name is set.
				cmd.Parameters.Add(new SqlParameter("@vcLastCompletedQuestionName", respondent.Historic.LastDisplayedQuestionName ?? respondent.Historic.StartQuestion));

				dataSource.CommandExecutor.ExecuteNonQuery(cmd);

			}
		}

		/// <summary>
		/// Called only from UpdateRespondent's contact transaction when PinChanged is set. A null
		/// pin is written as an empty string.
		/// </summary>
		private void UpdateRespondentPin(SqlTransaction transaction, ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentPin respondentId={0}", respondent.Id);
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentPin", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@ResPIN", respondent.Pin ?? string.Empty));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Called only from UpdateRespondent's contact transaction when EmailChanged is set. A null
		/// email is written as an empty string.
		/// </summary>
		private void UpdateRespondentEmail(SqlTransaction transaction, ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentEmail respondentId={0}", respondent.Id);
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentEmail", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@ResEmail", respondent.Email ?? string.Empty));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Called only from UpdateRespondent's contact transaction when PhoneChanged is set. A null
		/// phone is written as an empty string.
		/// </summary>
		private void UpdateRespondentPhone(SqlTransaction transaction, ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentPhone respondentId={0}", respondent.Id);
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentPhone", transaction.Connection, transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@ResPhone", respondent.Phone ?? string.Empty));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Called when AppointmentChanged is set. It treats respondent.Appointment as UTC and
		/// converts it to the respondent's Windows time zone id. Example: 15:00 UTC in January with
		/// "Eastern Standard Time" is sent as 10:00.
		/// </summary>
		private void UpdateRespondentAppointment(SqlTransaction transaction, ISurveyRespondent respondent)
		{
			Logger.Trace("UpdateRespondentPin respondentId={0}", respondent.Id);
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentAppointment", transaction.Connection, transaction))
			{
				//Need to convert data back to respondentTimeZone, since stored proc expect the respondent desired time.
				DateTime? converted = null;
				try
				{
					// An empty TimeZone skips the conversion. An unknown id, or a DateTime whose
					// Kind is Local, makes the conversion throw; the exception is logged and
					// converted stays null.
					if (!string.IsNullOrEmpty(respondent.TimeZone))
						converted = TimeZoneInfo.ConvertTimeFromUtc(respondent.Appointment, TimeZoneInfo.FindSystemTimeZoneById(respondent.TimeZone));
				}
				catch (Exception e)
				{
					//Should throw just carry the date then. 
					Logger.Error(e, "Error commiting transaction for UpdateRespondentDispositionOnly {0};\r\n RespondentId: {1}\r\n", string.Format("{0} ", e.Message), respondent.Id);
				}

				// If the conversion did not happen, the value is sent in UTC instead.
				// ToUniversalTime leaves a Utc-kind value unchanged and treats Unspecified as
				// local time.
				if (converted == null)
					converted = respondent.Appointment.ToUniversalTime();

				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@ResRespondent", respondent.Id));
				cmd.Parameters.Add(new SqlParameter("@AppointmentDate", converted));
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Each removal clears the provider's cached value, empties the stored response and clears
		/// the mentions of the matching in-memory answer. The commands are not wrapped in a
		/// transaction, so if one fails, the removals before it stay applied. An empty array
		/// returns before any connection is opened.
		/// </summary>
		public override void RemoveAnswers(ISurveyRespondent respondent, AnswerInfo[] answersToRemove)
		{
			Logger.Trace("RemoveAnswers respondentId={0}", respondent.Id);
			if (answersToRemove.Length == 0)
				return;

			using (SqlConnection conn = dataSource.GetSqlConnection())
			{
				conn.Open();
				foreach (AnswerInfo answerToRemove in answersToRemove)
				{
					DataProvider.Clear(answerToRemove.VariableName, answerToRemove.Matrix);
					using (SqlCommand cmd = new SqlCommand("VSE_sp_SetEmptyRespondentResponse", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("@RpsRespondent", respondent.Id));
						cmd.Parameters.Add(new SqlParameter("@RpsQuestion", answerToRemove.VariableName));
						cmd.Parameters.Add(new SqlParameter("@RpsMatrix", answerToRemove.Matrix));
						dataSource.CommandExecutor.ExecuteNonQuery(cmd);
					}

					// Matches on variable name only, compared case-insensitively in the current
					// culture. Matrix is not part of the comparison. If no answer matches, nothing
					// is cleared in memory.
					var answer = respondent.CurrentAnswers.FirstOrDefault(a => a.VariableName.Equals(answerToRemove.VariableName, StringComparison.CurrentCultureIgnoreCase));
					answer?.ClearMentions();
				}
			}
		}

		/// <summary>
		/// The base class is tried first. The database is queried only when there is no cached
		/// answer, or when the cached answer has an empty (non-null) mention set and
		/// HasValueChanged is not true. A cached answer with mentions is returned unchanged. An
		/// empty answer flagged HasValueChanged true is also returned unchanged, so a clear that
		/// has not been saved yet is kept.
		/// </summary>
		public override Answer GetAnswer(int respondentId, IVariable variable, int matrix)
		{
			Logger.Trace("GetAnswer respondentId={0}", respondentId);
			Answer answer = base.GetAnswer(respondentId, variable, matrix);
			if (answer == null || (answer.Mentions != null && !answer.Mentions.Any()))
			{
				if (answer == null || answer.HasValueChanged != true)
				{
					using (SqlConnection conn = dataSource.GetSqlConnection())
					using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentResponse", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("@RespondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("@VariableName", variable.Name));
						cmd.Parameters.Add(new SqlParameter("@Matrix", matrix));

						conn.Open();
						using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
						{
							while (reader.Read())
							{
								// The answer is created lazily on the first row, so a cached empty
								// answer gets the database rows added to it.
								if (answer == null)
									answer = AnswerFactory.CreateEmptyAnswer(variable, matrix);

								// RpsMention is cast directly, so the column must be a non-null
								// int or the cast throws InvalidCastException.
								answer.AddMention((int)reader["RpsMention"], reader["RpsContent"].ToString(), reader["RpsOpened"].ToString());
							}
						}
					}

					// With no rows, an empty answer is still created and cached.
					if (answer == null)
						answer = AnswerFactory.CreateEmptyAnswer(variable, matrix);

					var cache = variable.IsSecuredTemporaryVariable;
					// The variable's IsSecuredTemporaryVariable flag is passed through to
					// CacheAnswer.
					CacheAnswer(respondentId, answer, cache);
				}
			}
			return answer;
		}

		/// <summary>
		/// No database command runs here. The answer reaches the database only when
		/// UpdateRespondent later writes respondent.CurrentAnswers through UpdateRespondentAnswers.
		/// </summary>
		public override void SetAnswer(ISurveyRespondent respondent, Answer answer)
		{
			Logger.Trace("SetAnswer respondentId={0}", respondent.Id);
			base.SetAnswer(respondent, answer);
			respondent.AddAnswer(answer);
		}

		/// <summary>
		/// Configuration is read on every call. The key defaults to false, which gives
		/// ReadCommitted; true gives Serializable.
		/// </summary>
		private IsolationLevel GetTransactionIsolationLevel()
		{
			bool useSerialize = ConfigManager.ApplicationConfig.GetBoolean("SurveyEngine_SerializeTransactions", false);
			return useSerialize ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted;
		}

		/// <summary>
		/// Queues every changed answer's commands on one transactional executor and runs them all
		/// with a single ExecuteTransaction call. An answer counts as changed when HasValueChanged
		/// is null or true. Secured temporary variables are never written. For each answer the
		/// order is: an optional clear of stale mentions, a delete for file-upload questions, then
		/// one upsert per mention.
		/// </summary>
		private void UpdateRespondentAnswers(SqlConnection connection, ISurveyRespondent respondent)
		{
			using (SqlTransactionalExecutor transaction = dataSource.CommandExecutor.InitializeTransactionalExecution(connection, GetTransactionIsolationLevel()))
			{
				foreach (Answer answer in respondent.CurrentAnswers.Where(answer => answer.HasValueChanged==null || answer.HasValueChanged.Value).Where(a=>a.IsSecuredTemporaryVariable==false))
				{
					// Multi-mention answers, answers with no mention limit and answers with no
					// mentions are candidates for clearing stale rows. A single-mention answer
					// that has a value is simply overwritten by the upsert below.
					if (answer.MaxMention == null || answer.MaxMention > 1 || answer.Mentions.Count == 0)
					{
						// File-upload answers skip this step because they get the full delete
						// queued below.
						if (answer.QuestionType != (byte)Evsano.Model.SAT.Enums.QuestionTypes.FileUpload)
						{
							// This is a lazy iterator, so each Count() call enumerates it again
							// and builds new records.
							IEnumerable<SqlDataRecord> mentionsToKeep = CreateExistingMentionsSqlDataRecords(answer);
							// Clearing happens only when fewer mentions than MaxMention exist.
							// Example: MaxMention 5 with mentions {1, 2} queues a clear that keeps
							// 1 and 2. MaxMention 1 with no mentions queues a clear that keeps
							// nothing. MaxMention 3 with 3 mentions queues nothing. A null
							// MaxMention makes the lifted comparison false, so nothing is queued.
							if (mentionsToKeep.Count() < answer.MaxMention)
							{
								SqlCommand cmd = new SqlCommand("VSE_sp_ClearExistingMentionsForQuestion", connection);
								cmd.CommandType = CommandType.StoredProcedure;
								cmd.Parameters.Add(new SqlParameter("RpsRespondent", respondent.Id));
								cmd.Parameters.Add(new SqlParameter("RpsQuestion", answer.VariableName));
								cmd.Parameters.Add(new SqlParameter("RpsMatrix", answer.Matrix));
								// Table-valued parameters built from an IEnumerable<SqlDataRecord>
								// must be null rather than empty, because SqlClient rejects an
								// enumeration with no records.
								if (mentionsToKeep.Count() == 0)
									mentionsToKeep = null;
								cmd.Parameters.AddWithValue("MentionsToKeep", mentionsToKeep).SqlDbType = SqlDbType.Structured;
								transaction.QueueQuery(cmd);

							}
						}
					}


					// File-upload answers first have every stored row for the question deleted;
					// the command carries no matrix parameter. Their current mentions are then
					// inserted below.
					if (answer.QuestionType == (byte)Evsano.Model.SAT.Enums.QuestionTypes.FileUpload)
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_DeleteRespondentResponse", connection);
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("RpsRespondent", respondent.Id));
						cmd.Parameters.Add(new SqlParameter("RpsQuestion", answer.VariableName));
						transaction.QueueQuery(cmd);
					}

					// Only logs the problem. The mentions are still written.
					if (answer.Mentions.Keys.Count > answer.Mentions.Distinct().Count())
					{
						Logger.Error(new Exception(String.Format("Duplicate mention number found for respondent (ID:{0}, VariableName:{1} Matrix:{2})", respondent.Id, answer.VariableName, answer.Matrix)));
					}
					// One upsert per mention key. These commands are queued after any clear or
					// delete, so the new rows are not removed by those commands.
					foreach (int mention in answer.Mentions.Keys)
					{
						Mention m = answer.Mentions[mention];
						Logger.Trace("Inserting response for respondentId={0}, question={1}, matrix={2}, mention={3} ", respondent.Id, answer.VariableName, answer.Matrix, mention);
						SqlCommand cmd = new SqlCommand("VSE_sp_CreateOrUpdateRespondentResponse", connection);

						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("ProjectId", projectId));
						cmd.Parameters.Add(new SqlParameter("UserId", 999999));
						cmd.Parameters.Add(new SqlParameter("RpsRespondent", respondent.Id));
						cmd.Parameters.Add(new SqlParameter("RpsVariableId", answer.VariableId));
						cmd.Parameters.Add(new SqlParameter("RpsQuestion", answer.VariableName));
						cmd.Parameters.Add(new SqlParameter("RpsMatrix", answer.Matrix));
						cmd.Parameters.Add(new SqlParameter("RpsMention", mention));
						// A null mention value and an empty open-end text are both sent as DBNull.
						cmd.Parameters.Add(new SqlParameter("RpsContent", m.Value ?? (object)DBNull.Value));
						cmd.Parameters.Add(new SqlParameter("rpsOpened", string.IsNullOrEmpty(m.OpenEnd) ? (object)DBNull.Value : m.OpenEnd));
						// The source is marked as simulation whenever SimulationId is set, and as
						// survey engine otherwise.
						cmd.Parameters.Add(new SqlParameter("source", respondent.SimulationId != null ? (byte)ResponseSourceType.Simulation : (byte)ResponseSourceType.SurveyEngine));


						transaction.QueueQuery(cmd);
					}

					// Reset while the commands are being queued, before ExecuteTransaction runs,
					// so the flag reads false even if the batch later fails.
					answer.HasValueChanged = false;

				}
				// With no changed answers nothing is queued, and the executor is still called with
				// the shared timeout options.
				transaction.ExecuteTransaction(updateRespondentAnswersReExecuteOptions);
			}
		}


		/// <summary>
		/// Yields one single-column BigInt record per mention key, matching the MentionsToKeep
		/// table parameter. Example: keys 1 and 3 give records 1 and 3.
		/// </summary>
		private IEnumerable<SqlDataRecord> CreateExistingMentionsSqlDataRecords(Answer answer)
		{
			SqlMetaData[] metaData = new SqlMetaData[1];
			metaData[0] = new SqlMetaData("ID", SqlDbType.BigInt);

			foreach (int mentionNumber in answer.Mentions.Keys)
			{
				SqlDataRecord record = new SqlDataRecord(metaData);
				record.SetInt64(0, mentionNumber);
				yield return record;
			}
		}

		/// <summary>
		/// Every response row for the respondent goes through AnswerCollection.AddAnswer, which
		/// decides how rows are grouped. The Id, Matrix and Mention columns are cast directly and
		/// must be non-null ints.
		/// </summary>
		public override AnswerCollection GetAnswers(int respondentId, bool isS1AnswerDebugger)
		{
			Logger.Trace("GetAnswers respondentId={0}", respondentId);
			AnswerCollection collection = new AnswerCollection();
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetAllRespondentResponse", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentId", respondentId));

				conn.Open();
				using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						collection.AddAnswer((int)reader["RpsVariableId"], reader["RpsQuestion"].ToString(), (int)reader["RpsMatrix"], (int)reader["RpsMention"], reader["RpsContent"].ToString(), reader["RpsOpened"].ToString());
					}
				}
			}
			return collection;
		}

		/// <summary>
		/// The scalar result is converted to int, and only positive values count as a stored
		/// matrix. Example: 4 returns 4, while 0 returns null, so callers cannot tell a stored 0
		/// from no row.
		/// </summary>
		public override int? GetBlockMatrix(int respondentId, int blockId)
		{
			Logger.Trace("GetBlockMatrix respondentId={0} blockId={1}", respondentId, blockId);
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentMatrix", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@BlockId", blockId));

				conn.Open();
				int matrix = dataSource.ConvertDbValue<int>(dataSource.CommandExecutor.ExecuteScalar(cmd));
				if (matrix > 0)
					return matrix;
				return null;
			}
		}

		/// <summary>
		/// Stores index as the current matrix for the block. No transaction is used and no value is
		/// checked.
		/// </summary>
		public override void SetBlockMatrix(int respondentId, int blockId, int index)
		{
			Logger.Trace("SetBlockMatrix respondentId={0}", respondentId);
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_SetBlockMatrix", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@BlockId", blockId));
				cmd.Parameters.Add(new SqlParameter("@CurrentMatrix", index));

				conn.Open();
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Updates location data in the history, which CreateNewRespondentHistory always creates
		/// with NULL location values.
		/// </summary>
		public override void UpdateRespondentGeoLoc(int respondentId, decimal longitude, decimal latitude)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentGeoLocHistory", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@LocationLongitude", longitude));
				cmd.Parameters.Add(new SqlParameter("@LocationLatitude", latitude));

				conn.Open();
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Links the respondent to a panelist. ReadRespondent then returns PanelistData whenever
		/// the stored PanelistId is positive.
		/// </summary>
		public override void UpdateRespondentPanelistId(int respondentId, int panelistId)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentPanelistId", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@RespondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@PanelistId", panelistId));

				conn.Open();
				dataSource.CommandExecutor.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// This is the only query that includes the project version, taken from the settings given
		/// to the constructor.
		/// </summary>
		public override int GetRespondentQuestionDisplayOrderPosition(int respondentId, int questionId, int matrix)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetQuestionDisplayOrderPosition", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@respondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@questionId", questionId));
				cmd.Parameters.Add(new SqlParameter("@version", version));
				cmd.Parameters.Add(new SqlParameter("@matrix", matrix));

				conn.Open();
				// The scalar is converted with ConvertDbValue<int>, so the caller always gets an
				// int and never null.
				return dataSource.ConvertDbValue<int>(dataSource.CommandExecutor.ExecuteScalar(cmd));
			}
		}

		/// <summary>
		/// Reads the stored randomized position of a block for one matrix, converted to int like
		/// the other position lookups.
		/// </summary>
		public override int GetRespondentBlockRandomizationPosition(int respondentId, int blockId, int matrix)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentBlockRandomizationPosition", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@respondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@blockId", blockId));
				cmd.Parameters.Add(new SqlParameter("@matrix", matrix));

				conn.Open();
				return dataSource.ConvertDbValue<int>(dataSource.CommandExecutor.ExecuteScalar(cmd));
			}
		}

		/// <summary>
		/// Reads the stored randomized position of a question for one matrix, converted to int.
		/// </summary>
		public override int GetRespondentQuestionRandomizationPosition(int respondentId, int questionId, int matrix)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand("VSE_sp_GetRespondentQuestionRandomizationPosition", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@respondentId", respondentId));
				cmd.Parameters.Add(new SqlParameter("@questionId", questionId));
				cmd.Parameters.Add(new SqlParameter("@matrix", matrix));

				conn.Open();
				return dataSource.ConvertDbValue<int>(dataSource.CommandExecutor.ExecuteScalar(cmd));
			}
		}

		/// <summary>
		/// Queues all display-order writes for one matrix and runs them as a single batch with the
		/// configured isolation level. The order is: variable positions, a clear of choice order
		/// for each distinct variable, new choice positions, block randomization, question
		/// randomizations, then variable randomizations.
		/// </summary>
		public override void UpdateRespondentQuestionsDisplayOrder(int respondentId, RespondentDisplayOrder displayOrder)
		{
			using (SqlConnection conn = dataSource.GetSqlConnection())
			{
				conn.Open();
				using (SqlTransactionalExecutor transaction = dataSource.CommandExecutor.InitializeTransactionalExecution(conn, GetTransactionIsolationLevel()))
				{
					foreach (VariableDisplayedOrder column in displayOrder.Variables)
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_UpdateVariableDisplayOrder", conn);
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("RespondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("VariableName", column.VariableName));
						cmd.Parameters.Add(new SqlParameter("Matrix", displayOrder.Matrix));
						cmd.Parameters.Add(new SqlParameter("Position", column.Position));
						cmd.Parameters.Add(new SqlParameter("RelativePosition", column.RelativePosition));
						transaction.QueueQuery(cmd);
					}

					// The clear commands are queued before the create commands, so the choice
					// order for a variable is replaced rather than added to.
					foreach (string variableName in displayOrder.GetChoicesUniqueVariableNames())
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_ClearVariableChoiceDisplayOrder", conn);
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("RespondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("VariableName", variableName));
						cmd.Parameters.Add(new SqlParameter("Matrix", displayOrder.Matrix));
						transaction.QueueQuery(cmd);
					}

					foreach (ChoiceDisplayedOrder column in displayOrder.Choices)
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_CreateChoiceDisplayOrder", conn);
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("RespondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("VariableName", column.VariableName));
						cmd.Parameters.Add(new SqlParameter("ChoiceCode", column.ChoiceCode));
						cmd.Parameters.Add(new SqlParameter("Matrix", displayOrder.Matrix));
						cmd.Parameters.Add(new SqlParameter("Position", column.Position));
						cmd.Parameters.Add(new SqlParameter("RelativePosition", column.RelativePosition));
						transaction.QueueQuery(cmd);
					}

					// Block randomization is written only when the display order carries one.
					if (displayOrder.BlockRandomization != null)
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentBlockRandomization", conn);
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("@respondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("@blockId", displayOrder.BlockRandomization.BlockId));
						cmd.Parameters.Add(new SqlParameter("@matrix", displayOrder.Matrix));
						cmd.Parameters.Add(new SqlParameter("@position", displayOrder.BlockRandomization.Position));
						transaction.QueueQuery(cmd);
					}

					// The Any() guard means no table-valued parameter is ever sent empty.
					if (displayOrder.QuestionRandomizations.Any())
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentQuestionRandomization", conn);
						cmd.CommandType = CommandType.StoredProcedure;
						SqlMetaData[] colDef = new SqlMetaData[]
						{
							new SqlMetaData("QuestionId", SqlDbType.Int),
							new SqlMetaData("Position", SqlDbType.Int),
						};
						// One two-column record per randomization. Example: question 12 at
						// position 3 becomes the record (12, 3).
						List<SqlDataRecord> questionRandomizations = new List<SqlDataRecord>(displayOrder.QuestionRandomizations.Count);
						foreach (QuestionRandomization randomization in displayOrder.QuestionRandomizations)
						{
							SqlDataRecord record = new SqlDataRecord(colDef);
							record.SetInt32(0, randomization.QuestionId);
							record.SetInt32(1, randomization.Position);
							questionRandomizations.Add(record);
						}

						cmd.Parameters.Add(new SqlParameter("@respondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("@matrix", displayOrder.Matrix));
						SqlParameter param = cmd.Parameters.Add(new SqlParameter("@questionRandomizations", questionRandomizations));
						param.SqlDbType = SqlDbType.Structured;
						// The type name must match a table type on the server whose columns follow
						// colDef in order and type.
						param.TypeName = "dbo.RespondentQuestionRandomizationList";

						transaction.QueueQuery(cmd);
					}

					if (displayOrder.VariableRandomizations.Any())
					{
						SqlCommand cmd = new SqlCommand("VSE_sp_UpdateRespondentVariableRandomization", conn);
						cmd.CommandType = CommandType.StoredProcedure;
						// The variable name column is declared as NVarChar(255), matching
						// dbo.RespondentVariableRandomizationList.
						SqlMetaData[] colDef = new SqlMetaData[]
						{
							new SqlMetaData("VariableName", SqlDbType.NVarChar, 255),
							new SqlMetaData("Position", SqlDbType.Int),
						};
						List<SqlDataRecord> variableRandomizations = new List<SqlDataRecord>(displayOrder.VariableRandomizations.Count);
						foreach (VariableRandomization randomization in displayOrder.VariableRandomizations)
						{
							SqlDataRecord record = new SqlDataRecord(colDef);
							record.SetString(0, randomization.VariableName);
							record.SetInt32(1, randomization.Position);
							variableRandomizations.Add(record);
						}

						cmd.Parameters.Add(new SqlParameter("@respondentId", respondentId));
						cmd.Parameters.Add(new SqlParameter("@matrix", displayOrder.Matrix));
						SqlParameter param = cmd.Parameters.Add(new SqlParameter("@variableRandomizations", variableRandomizations));
						param.SqlDbType = SqlDbType.Structured;
						param.TypeName = "dbo.RespondentVariableRandomizationList";

						transaction.QueueQuery(cmd);
					}

					// The parameterless overload is used here, not the timeout options that
					// UpdateRespondentAnswers passes.
					transaction.ExecuteTransaction();
				}
			}
		}
	}

	#endregion
}
