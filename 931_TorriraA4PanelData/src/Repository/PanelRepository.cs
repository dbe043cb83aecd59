/*
 * Reads and writes panels, their panelists' counts and their samples' survey links for one user
 * against one database. Simple reads and edits go through a PanelContext built in the constructor,
 * with LINQ queries projected into DTOs. Linking, duplicate-PIN checks, performance data and full
 * deletion instead call stored procedures on a fresh SqlConnection opened from the same connection
 * string. The userId given at construction stamps CreatedBy and ModifiedBy on panels and is passed
 * to the linking procedure. A sample's status is set to Linking by CreateLinkSampleToSurvey and to
 * Active by FinalizeLinkSampleToSurvey, while LinkSampleToSurveyBatch leaves that status alone.
 */
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelRepository : IPanelRepository
    {
        private int userId;
        /// <summary>
        /// Kept alongside the context because every stored-procedure method opens its own
        /// SqlConnection with it rather than going through the context.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// One context per repository instance, shared by all LINQ-based methods, so entities
        /// loaded by one call stay tracked for the next SaveChanges.
        /// </summary>
        private PanelContext context;

        public PanelRepository(string connectionString, int userId)
        {
            this.context = new PanelContext(connectionString);
            this.connectionString = connectionString;
            this.userId = userId;
        }

        /// <summary>
        /// Returns a query that is built here but only runs when the caller enumerates it, so the
        /// result reflects the data at enumeration time.
        /// </summary>
        public IEnumerable<PanelDTO> GetPanels(bool includeUnconfirmed = true)
        {
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                // Left outer join: DefaultIfEmpty keeps panels whose ModifiedBy matches no user
                // instead of dropping them.
                var panelWithModifier =
                               from p in context.Panels
                               join modifiedBy in context.Users
                               on p.ModifiedBy equals modifiedBy.Id
                               into user
                               from modifiedBy in user.DefaultIfEmpty()
                               select new PanelDTO
                               {
                                   Id = p.Id,
                                   Name = p.Name,
                                   Description = p.Description,
                                   RequiredFields = p.RequiredFields,
                                   Size = p.Panelists.Count(pl => pl.Status == (byte)PanelistStatus.Active || pl.Status == (byte)PanelistStatus.Dequalified || (includeUnconfirmed && pl.Status == (byte)PanelistStatus.EmailActivationRequired)),
                                   ModifiedOn = p.ModifiedOn,
                                   ModifiedBy = modifiedBy.UserName
                               };
                return panelWithModifier;
            }
        }

        /// <summary>
        /// Lightweight projection of just id and name, with no join or counts, also returned as a
        /// deferred query.
        /// </summary>
        public IEnumerable<PanelNameDTO> GetPanelNames()
        {
            var panelWithModifier = from p in context.Panels
                                    select new PanelNameDTO
                                    {
                                        Id = p.Id,
                                        Name = p.Name,
                                    };
            return panelWithModifier;
        }

        public int GetPanelsCount()
        {
            return context.Panels.Count();
        }

        /// <summary>
        /// Returns null when no panel has this id.
        /// </summary>
        public PanelDTO GetPanel(int panelId)
        {
            var panels = context.Panels.Where(panel => panel.Id == panelId);
            return GetPanels(panels).FirstOrDefault();
        }

        /// <summary>
        /// The name match ignores case; if several panels match, FirstOrDefault returns one of
        /// them, and null if none match.
        /// </summary>
        public PanelDTO GetPanel(string panelName)
        {
            var panels = context.Panels.Where(panel => panel.Name.Equals(panelName, StringComparison.OrdinalIgnoreCase));
            return GetPanels(panels).FirstOrDefault();
        }

        public PanelPropertiesDTO GetPanelProperties(int panelId)
        {
            var panels = context.Panels.Where(panel => panel.Id == panelId);
            return GetPanelPropertiesQuery(panels).FirstOrDefault();
        }

        public PanelPropertiesDTO GetPanelProperties(string panelName)
        {
            var panels = context.Panels.Where(panel => panel.Name.Equals(panelName, StringComparison.OrdinalIgnoreCase));
            return GetPanelPropertiesQuery(panels).FirstOrDefault();
        }

        /// <summary>
        /// Orders every panel by ModifiedOn, newest first, and takes the top one; returns null when
        /// there are no panels.
        /// </summary>
        public PanelPropertiesDTO GetLastModifiedPanelProperties()
        {
            return GetPanelPropertiesQuery(context.Panels).OrderByDescending(p => p.ModifiedOn).FirstOrDefault();
        }

        /// <summary>
        /// Shared by both GetPanel overloads; unlike the public GetPanels it also carries tracking,
        /// versioning and import options, and its Size always includes EmailActivationRequired
        /// panelists.
        /// </summary>
        private IQueryable<PanelDTO> GetPanels(IQueryable<Panel> query)
        {
            return from panel in query
                   join modifiedBy in context.Users on panel.ModifiedBy equals modifiedBy.Id
                   into user
                   from modifiedBy in user.DefaultIfEmpty()
                   select new PanelDTO
                   {
                       Id = panel.Id,
                       Name = panel.Name,
                       Description = panel.Description,
                       RequiredFields = panel.RequiredFields,
                       EnableModificationTracking = panel.EnableModificationTracking,
                       EnableVersioning = panel.EnableVersioning,
                       ImportDuplicateOptions = (ImportDuplicateOptions)panel.ImportDuplicateOptions,
                       ImportAutoResolveOptions = (ImportAutoResolveOptions)panel.ImportAutoResolveOptions,
                       Size = panel.Panelists.Count(p => p.Status == (byte)PanelistStatus.Active || p.Status == (byte)PanelistStatus.Dequalified || p.Status == (byte)PanelistStatus.EmailActivationRequired),
                       ModifiedOn = panel.ModifiedOn,
                       ModifiedBy = modifiedBy.UserName
                   };
        }

        /// <summary>
        /// Projection without the user join or panelist count, so ModifiedBy stays the raw user id;
        /// the entity's FilterIsExpanded is exposed as FilterIsMaximized.
        /// </summary>
        private IQueryable<PanelPropertiesDTO> GetPanelPropertiesQuery(IQueryable<Panel> query)
        {
            return from panel in query
                   select new PanelPropertiesDTO
                   {
                       Id = panel.Id,
                       Name = panel.Name,
                       Description = panel.Description,
                       RequiredFields = panel.RequiredFields,
                       EnableModificationTracking = panel.EnableModificationTracking,
                       EnableVersioning = panel.EnableVersioning,
                       ImportDuplicateOptions = (ImportDuplicateOptions)panel.ImportDuplicateOptions,
                       ImportAutoResolveOptions = (ImportAutoResolveOptions)panel.ImportAutoResolveOptions,
                       FilterIsMaximized = panel.FilterIsExpanded,
                       ModifiedBy = panel.ModifiedBy,
                       ModifiedOn = panel.ModifiedOn
                   };
        }

        /// <summary>
        /// Does nothing when the id matches no panel; otherwise overwrites every editable field and
        /// saves at once.
        /// </summary>
        public void UpdatePanel(int panelId, string name, string description, bool enableModificationTracking,
                int requiredFields, ImportAutoResolveOptions autoResolveOptions, ImportDuplicateOptions importDuplicationOptions, bool enableVersioning)
        {
            var panel = context.Panels.Where(p => p.Id == panelId).FirstOrDefault();

            if (panel != null)
            {
                panel.Name = name;
                // A null description is stored as an empty string, matching CreatePanel.
                panel.Description = description ?? string.Empty;
                panel.EnableModificationTracking = enableModificationTracking;
                panel.EnableVersioning = enableVersioning;
                panel.RequiredFields = requiredFields;
                panel.ImportAutoResolveOptions = (int)autoResolveOptions;
                panel.ImportDuplicateOptions = (int)importDuplicationOptions;
                // Stamps the repository's user and the current UTC time as the last modifier on
                // every successful update.
                panel.ModifiedBy = userId;
                panel.ModifiedOn = DateTime.UtcNow;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Turns the panel's RequiredFields bitmask into enum names, in the fixed order of the
        /// checks below; for a mask with the Title and Email bits set it returns Title then Email.
        /// An unknown panel gives an empty array.
        /// </summary>
        public string[] GetRequiredFields(int panelId)
        {
            List<string> requiredFields = new List<string>();
            var panel = GetPanelProperties(panelId);

            if (panel != null)
            {
                // Each test keeps a name only when all bits of that flag are present in the mask.
                if ((panel.RequiredFields & (int)PanelRequiredFields.Title) == (int)PanelRequiredFields.Title)
                    requiredFields.Add(PanelRequiredFields.Title.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.FirstName) == (int)PanelRequiredFields.FirstName)
                    requiredFields.Add(PanelRequiredFields.FirstName.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.MiddleName) == (int)PanelRequiredFields.MiddleName)
                    requiredFields.Add(PanelRequiredFields.MiddleName.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.LastName) == (int)PanelRequiredFields.LastName)
                    requiredFields.Add(PanelRequiredFields.LastName.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.Email) == (int)PanelRequiredFields.Email)
                    requiredFields.Add(PanelRequiredFields.Email.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.PhoneNumber) == (int)PanelRequiredFields.PhoneNumber)
                    requiredFields.Add(PanelRequiredFields.PhoneNumber.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.Company) == (int)PanelRequiredFields.Company)
                    requiredFields.Add(PanelRequiredFields.Company.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.Custom1) == (int)PanelRequiredFields.Custom1)
                    requiredFields.Add(PanelRequiredFields.Custom1.ToString());

                if ((panel.RequiredFields & (int)PanelRequiredFields.Custom2) == (int)PanelRequiredFields.Custom2)
                    requiredFields.Add(PanelRequiredFields.Custom2.ToString());
            }

            return requiredFields.ToArray();
        }

        /// <summary>
        /// Samples with no SurveyId are filtered out before reading .Value, and each survey id
        /// appears once.
        /// </summary>
        public IEnumerable<int> GetSampleSurveyIds(int panelId)
        {
            return context.Samples.Where(sample => sample.PanelId == panelId && sample.SurveyId != null).
                      Select(sample => sample.SurveyId.Value).Distinct();
        }

        /// <summary>
        /// Distinct survey ids that this panel's panelists responded to, minus any id in
        /// surveysInRecycleBin; an empty exclusion list removes nothing.
        /// </summary>
        public int[] GetPanelistRespondentSurveyIds(int panelId, IEnumerable<int> surveysInRecycleBin)
        {
            return context.PanelistRespondents.Where(x => x.Panelist.Panel.Id == panelId).
                  Where(x => !surveysInRecycleBin.Contains(x.SurveyId)).
                  Select(x => x.SurveyId).Distinct().ToArray();
        }

        /// <summary>
        /// Validates every id before removing anything, so a single blocked panel throws and leaves
        /// all panels in the batch untouched.
        /// </summary>
        public void DeletePanels(int[] ids)
        {
            foreach (int panelId in ids)
            {
                // A panel is blocked while it still has a panelist with status 0 or 6.
                if (context.Panelists.Any(panelist => panelist.PanelId == panelId && (panelist.Status == 0 || panelist.Status == 6)))
                {
                    throw new DeletedPanelCannotContainPanelistException(panelId);
                }
            }

            // Include loads the panelists up front so they can be removed with the panel; ids
            // matching no panel are silently skipped.
            var panels = context.Panels.Include("Panelists").Where(p => ids.Contains(p.Id));
            foreach (var panel in panels)
            {
                //Delete Unconfirmed & Unsubscribed Panelist
                foreach (var item in GetUncommitedPanelists(panel))
                {
                    context.Panelists.Remove(item);
                }

                // Everything is removed in memory first and written by a single SaveChanges below.
                context.Panels.Remove(panel);
            }
            context.SaveChanges();
        }

        /// <summary>
        /// ToList copies the matches so that removing them from the context does not change a
        /// collection still being enumerated.
        /// </summary>
        private IEnumerable<Panelist> GetUncommitedPanelists(Panel panel)
        {
            return panel.Panelists.Where(p => (p.Status != 0 && p.Status != 6)).ToList();
        }

        private IEnumerable<Panelist> GetCommitedPanelists(Panel panel)
        {
            return panel.Panelists.Where(p => (p.Status == 0) || (p.Status == 6)).ToList();
        }

        /// <summary>
        /// Sets the sample to Linking and points it at the target survey, clearing its panelist
        /// filter; an unknown sampleId throws from GetSampleEntity.
        /// </summary>
        public void CreateLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, SampleStatus status = SampleStatus.Active)
        {
            Sample sample = GetSampleEntity(sampleId);
            if (sample != null)
            {
                sample.Status = (byte)SampleStatus.Linking;
                sample.SurveyId = surveyId;
                sample.SurveyName = surveyName;
                sample.PanelistFilterId = null;
                context.SaveChanges();
            }
        }
        /// <summary>
        /// Sets the sample to Active under the given survey; Size is overwritten only when a value
        /// is passed, otherwise the stored size is kept.
        /// </summary>
        public void FinalizeLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, int? size = null)
        {
            Sample sample = GetSampleEntity(sampleId);
            if (sample != null)
            {
                sample.Status = (byte)SampleStatus.Active;
                sample.SurveyId = surveyId;
                sample.SurveyName = surveyName;
                if (size.HasValue)
                {
                    sample.Size = size.Value;
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// New panels get the same user and UTC stamp for both creation and modification; the two
        /// UtcNow calls may differ by a tick.
        /// </summary>
        public int CreatePanel(string name, string description, bool enableModificationTracking,
                int requiredFields, ImportAutoResolveOptions autoResolveOptions, ImportDuplicateOptions importDuplicationOptions, bool enableVersioning)
        {
            var newPanel = new Panel
            {
                Name = name,
                Description = description ?? string.Empty,
                EnableModificationTracking = enableModificationTracking,
                EnableVersioning = enableVersioning,
                RequiredFields = requiredFields,
                ImportAutoResolveOptions = (int)autoResolveOptions,
                ImportDuplicateOptions = (int)importDuplicationOptions,
                CreatedBy = userId,
                CreatedOn = DateTime.UtcNow,
                ModifiedBy = userId,
                ModifiedOn = DateTime.UtcNow
            };
            context.Panels.Add(newPanel);
            context.SaveChanges();
            // The id is read only after SaveChanges, once the insert has run.
            return newPanel.Id;
        }


        /// <summary>
        /// Asks the database how many duplicate PINs the link would produce and treats any positive
        /// count as a duplicate.
        /// </summary>
        public bool LinkingSampleWillCreateDuplicates(int clientId, int panelId, int sampleId, int destinationSurveyId, bool autoGeneratePIN, string pinSource, bool raiseException = true)
        {
            bool duplicatedPinsExists = false;
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("A4S_sp_LinkSampleWillCreateDuplicatePINs", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    // Timeout in seconds comes from the SqlLongOperationTimeout setting, falling
                    // back to 900 when it is not configured.
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    command.Parameters.AddWithValue("@clientId", clientId);
                    command.Parameters.AddWithValue("@panelId", panelId);
                    command.Parameters.AddWithValue("@sampleId", sampleId);
                    command.Parameters.AddWithValue("@destinationSurveyId", destinationSurveyId);
                    command.Parameters.AddWithValue("@autoGeneratePIN", autoGeneratePIN);
                    command.Parameters.AddWithValue("@pinSource", pinSource);
                    conn.Open();

                    object result = command.ExecuteScalar();
                    // A null scalar means no duplicates; a count of 3, for example, gives true.
                    duplicatedPinsExists = result != null && (int)result > 0;
                }
            }

            // With raiseException left at its default the method throws instead of returning true,
            // so callers wanting the boolean must pass false.
            if (raiseException & duplicatedPinsExists)
            {
                throw new DuplicatePINException();
            }

            return duplicatedPinsExists;
        }

        /// <summary>
        /// Runs one batch of the link in the stored procedure, identified by currentIndex and
        /// batchSize; the procedure decides which rows that covers, and this method returns nothing
        /// about progress.
        /// </summary>
        public void LinkSampleToSurveyBatch(int clientId, int panelId, int sampleId, int destinationSurveyId, bool doPanelistDataTransfer, bool doSurveyDataCopy, int sourceSurveyId, bool autoGeneratePIN, string pinSource, int currentIndex, int batchSize, bool updateOnly = false)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("VX_sp_LinkSampleToSurvey", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    command.Parameters.AddWithValue("@clientId", clientId);
                    command.Parameters.AddWithValue("@panelId", panelId);
                    command.Parameters.AddWithValue("@sampleId", sampleId);
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@destinationSurveyId", destinationSurveyId);
                    command.Parameters.AddWithValue("@doPanelistDataTransfer", doPanelistDataTransfer);
                    command.Parameters.AddWithValue("@doSurveyDataCopy", doSurveyDataCopy);
                    command.Parameters.AddWithValue("@sourceSurveyId", sourceSurveyId);
                    command.Parameters.AddWithValue("@currentIndex", currentIndex);
                    command.Parameters.AddWithValue("@batchSize", batchSize);
                    command.Parameters.AddWithValue("@autoGeneratePIN", autoGeneratePIN);
                    command.Parameters.AddWithValue("@pinSource", pinSource);
                    command.Parameters.AddWithValue("@updateOnly", updateOnly);
                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the raw bitmask, or 0 for an unknown panel, which reads the same as a panel with
        /// no required fields.
        /// </summary>
        public int GetPanelRequiredFields(int panelId)
        {
            var panel = context.Panels.FirstOrDefault(p => p.Id == panelId);
            if (panel == null)
            {
                return 0;
            }
            else
            {
                return panel.RequiredFields;
            }
        }

        /// <summary>
        /// Throws ItemNotFoundException rather than returning null, so its callers stop on an
        /// unknown sample before any change is saved.
        /// </summary>
        private Sample GetSampleEntity(int sampleId)
        {
            var sample = context.Samples.Where(s => s.Id == sampleId).FirstOrDefault();
            if (sample == null)
            {
                throw new ItemNotFoundException(sampleId, nameof(Sample));
            }
            else
            {
                return sample;
            }
        }

        /// <summary>
        /// The procedure only receives the panel id; DataTableHelper runs the command and shapes
        /// the result according to tableParams.
        /// </summary>
        public DataTableResultDTO GetPanelPerformance(int panelId, DataTableParamsDTO tableParams)
        {
            DataTableResultDTO performanceData = new DataTableResultDTO();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetPanelPerformance", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("panelId", panelId);
                    conn.Open();
                    // The connection is opened before the helper runs the command and closes when
                    // the using block ends.
                    performanceData = DataTableHelper.ExecuteSQLQuery(null, cmd, tableParams);
                }
            }
            return performanceData;
        }

        /// <summary>
        /// Same as GetPanelPerformance but restricted by the given from and to dates through a
        /// different procedure.
        /// </summary>
        public DataTableResultDTO SetPanelPerformanceCustomDateFilter(int panelId, DateTime fromDate, DateTime toDate, DataTableParamsDTO tableParams)
        {
            DataTableResultDTO performanceData = new DataTableResultDTO();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_SetPanelPerformanceCustomDateFilter", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("panelId", panelId);
                    cmd.Parameters.AddWithValue("fromDate", fromDate);
                    cmd.Parameters.AddWithValue("toDate", toDate);
                    conn.Open();
                    performanceData = DataTableHelper.ExecuteSQLQuery(null, cmd, tableParams);
                }
            }
            return performanceData;
        }

        /// <summary>
        /// Deletes a panel and its panelists entirely in the stored procedure, without the status
        /// check DeletePanels applies before removing anything.
        /// </summary>
        public void DeletePanelAndPanelists(int panelId)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("VX_sp_DeletePanelAndPanelists", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    command.Parameters.AddWithValue("panelId", panelId);
                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Existence test that does not load the panel.
        /// </summary>
        public bool PanelExists(int panelId)
        {
            return context.Panels.Any(panel => panel.Id == panelId);
        }

        /// <summary>
        /// Persists only the filter panel's expanded state; unlike UpdatePanel it does not change
        /// ModifiedBy or ModifiedOn, and an unknown id is ignored.
        /// </summary>
        public void UpdatePanelistFilterExpandStatus(int panelId, bool expandStatus)
        {
            var panel = context.Panels.Where(p => p.Id == panelId).FirstOrDefault();

            if (panel != null)
            {
                panel.FilterIsExpanded = expandStatus;
                context.SaveChanges();
            }
        }
    }
}
