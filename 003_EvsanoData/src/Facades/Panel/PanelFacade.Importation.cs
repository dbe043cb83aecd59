/*
 * Handles the data side of a panelist import: it reads imported rows and their error messages,
 * runs the validation and commit stored procedures, and keeps the JSON Summary stored on each
 * importation in step with the panelist rows. Each panelist keeps its import errors as a bit mask
 * in ImportError, and GetPanelistImportErrors expands that mask into one translated message per
 * set flag. The summary methods deserialize Summary, recount panelists by Status, Resolution and
 * error bits, serialize it back and save. Some methods log and swallow exceptions, while others
 * let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.Panel;
using Evsano.Framework.Configuration;
using Evsano.Model.Panel;
using Newtonsoft.Json;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Panel
{
	public partial class PanelFacade : DataContextFacade
	{
		/// <summary>
		/// Returns the panelists of one importation that have one status, sorted by the given
		/// column. The array is materialized first so that Errors can be filled on the DTOs in
		/// memory.
		/// </summary>
		public IEnumerable<ImportedPanelistDTO> GetImportedPanelistsDTOs(int importationId, PanelistStatus status, string sortColumn, bool sortAsc)
		{
			var panelistsDtos = UnitOfWork.Panelists
				.Where(panelist => panelist.PanelistImport.Id == importationId && (int)panelist.Status == (int)status)
				.Select(panelist => new ImportedPanelistDTO
				{
					Id = panelist.Id,
					Email = panelist.Email,
					FirstName = panelist.FirstName,
					LastName = panelist.LastName,
					Status = panelist.Status,
					Resolution = panelist.Resolution
				});

			var panelists = panelistsDtos
				.OrderBy(sortColumn, sortAsc)
				.ToArray();

			// Only suspected duplicates whose resolution is NotChecked get error text. Each one
			// costs a separate panelist lookup plus attribute queries in GetPanelistImportErrors.
			if (status == PanelistStatus.DuplicateSuspected)
			{
				var errors = panelists.Where(x => x.Resolution == PanelistResolution.NotChecked);
				foreach (var panelist in errors)
				{
					// String.Join enumerates the lazy iterator, so its queries run here. A
					// panelist whose mask is empty and whose status matches neither duplication
					// check gets an empty string.
					panelist.Errors = String.Join(", ", GetPanelistImportErrors(panelist.Id));
				}
			}

			return panelists;
		}

		public IEnumerable<string> GetPanelistImportErrors(int panelistId)
		{
			var panelist = UnitOfWork.Panelists.FirstOrDefault(p => p.Id == panelistId);
			return GetPanelistImportErrors(panelist);
		}

		/// <summary>
		/// Yields one message for each error flag set in ImportError. When no flag is set, it
		/// yields one placeholder token chosen by duplication status, or nothing for any other
		/// status.
		/// </summary>
		private IEnumerable<string> GetPanelistImportErrors(Model.Panel.Panelist panelist)
		{
			// A null ImportError counts as 0, which means no flags are set.
			var panelistErrors = panelist.ImportError.GetValueOrDefault();

			if (panelistErrors > 0)
			{
				var allErrors = Enum.GetValues(typeof(ImportPanelistErrorType));
				foreach (ImportPanelistErrorType error in allErrors)
				{
					if (PanelistHasError(panelistErrors, error))
					{
						// show only attributes with errors
						if (ImportPanelistErrorType.ValidationError == error)
						{
							// Lists the required attributes that were imported as an empty string,
							// after the translated label and a colon.
							var validationErrors = UnitOfWork.PanelistAttributes
							.Where(p => p.PanelistId == panelist.Id && p.AttributeDefinition.IsRequired && p.Value == string.Empty)
							.Select(p => p.AttributeDefinition.Name)
							.ToArray();

							yield return $"{Resources.ErrorMessages.ResourceManager.GetString(error.ToString())}:{string.Join(", ", validationErrors)}";
						}
						else if (ImportPanelistErrorType.InvalidColumns == error)
						{
							// Attributes whose Value is null are shown with their raw text from
							// the file. For example, a Birthdate attribute imported as "31/02"
							// appears as Birthdate="31/02", and a null ImportValue appears as
							// empty quotes.
							var invalidColumns = UnitOfWork.PanelistAttributes
							 .Where(p => p.PanelistId == panelist.Id && p.Value == null)
							 .Select(p => p.AttributeDefinition.Name + "=\"" + (p.ImportValue ?? "") + "\"")
							 .ToArray();

							yield return $"{Resources.ErrorMessages.ResourceManager.GetString(error.ToString())}:{string.Join(", ", invalidColumns)}";
						}
						else
						{
							// Every other flag maps straight to the resource named after the enum
							// member; ResourceManager.GetString returns null when no such resource
							// exists.
							yield return Resources.ErrorMessages.ResourceManager.GetString(error.ToString());
						}
					}
				}
			}
			else if (panelist.Status == PanelistStatus.FileDuplicationSuspected)
			{
				yield return "##ImportPanelistErrorType_FileDuplicate##";
			}
			else if (panelist.Status == PanelistStatus.PanelDuplicationSuspected)
			{
				yield return "##ImportPanelistErrorType_PanelDuplicate##";
			}
		}

		/// <summary>
		/// True only when every bit of errorType is set in errorCodes. With codes 6 and a type of
		/// 2, 6 &amp; 2 = 2, so it matches; a type of 1 gives 0, so it does not.
		/// </summary>
		private bool PanelistHasError(int errorCodes, ImportPanelistErrorType errorType)
		{
			return (errorCodes & ((int)errorType)) == (int)errorType;
		}

		/// <summary>
		/// Runs the validation procedure on the client panel database. Any failure is logged and
		/// swallowed, so callers cannot tell it apart from success.
		/// </summary>
		public void ValidateImportation(int panelId, int importationId)
		{
			try
			{
				using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
				using (var cmd = new SqlCommand("VX_sp_ValidationImportation", connection))
				{
					cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@panelId", panelId);
					cmd.Parameters.AddWithValue("@importationId", importationId);

					connection.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void UpdateImportationAfterValidation(int panelId, int importationId)
		{
			try
			{
				// Filtering on both ids means an importation that belongs to another panel is
				// skipped without notice.
				var importation = UnitOfWork.PanelistImports.Where(pi => pi.Id == importationId && pi.PanelId == panelId).FirstOrDefault();
				if (importation != null)
				{
					// Summary must hold JSON for PanelImportSummaryDTO. Any exception from here on
					// ends in the catch below, and nothing is saved.
					var summary = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(importation.Summary);

					// Counts rows whose mask is null or below the FileDuplicate value and that
					// have neither duplication status. The test is a numeric comparison, so any
					// mix of flags that totals less than FileDuplicate passes.
					summary.NoDuplicateCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId
																			   && (p.ImportError == null || p.ImportError < (int)ImportPanelistErrorType.FileDuplicate)
																			   && p.Status != PanelistStatus.PanelDuplicationSuspected
																			   && p.Status != PanelistStatus.FileDuplicationSuspected)
																			   .Select(p => 1)
					 										   .Count();

					// do not duplicate check if file dup identified
					summary.FileDuplicatesIdentifiedCount = UnitOfWork.Panelists
					 .Where(p => p.PanelistImportId == importationId &&
								p.Status == PanelistStatus.FileDuplicationSuspected &&
								(p.ImportError.Value & (int)ImportPanelistErrorType.FileDuplicate) == (int)ImportPanelistErrorType.FileDuplicate &&
								(p.ImportError.Value & (int)ImportPanelistErrorType.KeyDuplicate) == (int)ImportPanelistErrorType.KeyDuplicate)
					 .Select(p => 1)
					 .Count();

					// Suspected file duplicates are all rows in that status minus the identified
					// ones. For example, 10 rows in that status with 3 identified gives 7.
					summary.FileDuplicatesSuspectedCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId 
																						&& p.Status == PanelistStatus.FileDuplicationSuspected)
																						.Select(p => 1)
																						.Count() 
														   - summary.FileDuplicatesIdentifiedCount;

					// Panel duplicates are split by resolution: Merge counts as identified, and
					// any other resolution counts as suspected in the next query.
					summary.PanelDuplicatesIdentifiedCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId 
																						  && p.Status == PanelistStatus.PanelDuplicationSuspected 
																						  && p.Resolution == PanelistResolution.Merge)
																						  .Select(p => 1)
																						  .Count();

					summary.PanelDuplicatesSuspectedCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId 
																						 && p.Status == PanelistStatus.PanelDuplicationSuspected 
																						 && p.Resolution != PanelistResolution.Merge)
																						 .Select(p => 1).Count();

					importation.Summary = JsonConvert.SerializeObject(summary);
					UnitOfWork.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void SetImportationAsFailed(int panelId, int importationId, string errorMessage)
		{
			var importation = UnitOfWork.PanelistImports.Where(pi => pi.Id == importationId && pi.PanelId == panelId).FirstOrDefault();
			if (importation != null)
			{
				// The ?? fallback keeps going when deserialization yields null, so the error
				// message is still recorded.
				var summary = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(importation.Summary) ?? new PanelImportSummaryDTO();
				summary.ErrorMessage = errorMessage;
				importation.Summary = JsonConvert.SerializeObject(summary);
				importation.Status = ImportStatus.Failed;

				UnitOfWork.SaveChanges();
			}
		}

		public void UpdateImportationBeforeCommit(int panelId, int importationId)
		{
			var importation = UnitOfWork.PanelistImports.Where(pi => pi.Id == importationId && pi.PanelId == panelId).FirstOrDefault();
			if (importation != null)
			{
				var summary = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(importation.Summary);

				// Created counts both the Add and Create resolutions. The final duplicate counts
				// below include only rows resolved as Ignored.
				summary.CreatedPanelistsCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId
																				&& (p.Resolution == PanelistResolution.Add || p.Resolution == PanelistResolution.Create))
																				.Select(p => 1)
																				.Count();

				summary.MergedPanelistsCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId
																			   && p.Resolution == PanelistResolution.Merge)
																			   .Select(p => 1)
																			   .Count();

				summary.FileDuplicatesFinalCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId 
																					&& p.Status == PanelistStatus.FileDuplicationSuspected 
																					&& p.Resolution == PanelistResolution.Ignored)
																					.Select(p => 1)
																					.Count();

				summary.PanelDuplicatesFinalCount = UnitOfWork.Panelists.Where(p => p.PanelistImportId == importationId 
																				 && p.Status == PanelistStatus.PanelDuplicationSuspected 
																				 && p.Resolution == PanelistResolution.Ignored)
																				 .Select(p => 1)
																				 .Count();

				importation.Summary = JsonConvert.SerializeObject(summary);
				// Unlike the post-validation update, this method marks the importation committed
				// and has no catch, so query or save errors reach the caller.
				importation.Status = ImportStatus.Commited;

				UnitOfWork.SaveChanges();
			}
		}

		public int ImportationFirstPanelist(int panelId, int importationId)
		{
			// Returns the lowest panelist id in the importation, or 0 when it has none, because
			// FirstOrDefault on an int yields 0.
			return UnitOfWork.Panelists
					.Where(p => p.Panel.Id == panelId && p.PanelistImportId == importationId)
					.OrderBy(p => p.Id)
					.Select(p => p.Id)
					.FirstOrDefault();
		}

		public int ImportationLastPanelist(int panelId, int importationId)
		{
			return UnitOfWork.Panelists
					.Where(p => p.Panel.Id == panelId && p.PanelistImportId == importationId)
					.OrderByDescending(p => p.Id)
					.Select(p => p.Id)
					.FirstOrDefault();
		}

		/// <summary>
		/// Start, batch and end of a commit are separate stored procedures. Only this start call
		/// logs and swallows errors, and nothing here enforces their order.
		/// </summary>
		public void StartCommitImportation(int panelId, int importationId, int userId)
		{
			try
			{
				using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
				using (var cmd = new SqlCommand("VX_sp_CommitImportationStart", connection))
				{
					cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@panelId", panelId);
					cmd.Parameters.AddWithValue("@importationId", importationId);
					cmd.Parameters.AddWithValue("@userId", userId);

					connection.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void EndCommitImportation(int panelId, int importationId, int userId)
		{
			using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new SqlCommand("VX_sp_CommitImportationEnd", connection))
			{
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.AddWithValue("@panelId", panelId);
				cmd.Parameters.AddWithValue("@importationId", importationId);
				cmd.Parameters.AddWithValue("@userId", userId);

				connection.Open();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Passes a panelist id range to the commit procedure. Errors, including timeouts,
		/// propagate to the caller.
		/// </summary>
		public void CommitImportation(int panelId, int importationId, int userId, int startPanelistId, int endPanelistId)
		{
			using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new SqlCommand("VX_sp_CommitImportation", connection))
			{
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.AddWithValue("@panelId", panelId);
				cmd.Parameters.AddWithValue("@importationId", importationId);
				cmd.Parameters.AddWithValue("@userId", userId);
				cmd.Parameters.AddWithValue("@startPanelistId", startPanelistId);
				cmd.Parameters.AddWithValue("@endPanelistId", endPanelistId);

				connection.Open();
				cmd.ExecuteNonQuery();
			}
		}
	}
}
