/*
 * Reads and writes survey-related records: a survey's offline contact list and offline respondent
 * column layout, survey modification stamps in the client and public content databases, survey
 * providers with their sets of provider ids, a survey's default outgoing mail configuration,
 * folders for public templates, and public survey settings. Two access paths are used: the Entity
 * Framework UnitOfWork, where changes are staged and then committed with SaveChanges, and plain
 * ADO.NET stored procedure calls on a connection opened and closed inside each method. Write
 * methods commit their own work, so callers need no separate commit step.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Evsano.Data.Facades.Survey
{
    public partial class SurveyFacade : DataContextFacade
    {
        /// <summary>
        /// Makes the stored offline contacts of a survey match contacts in one SaveChanges: rows
        /// whose UserId is not listed are removed and listed ids without a row are added. Example:
        /// stored users {1, 2} and contacts [2, 3] remove 1, keep 2 and add 3. Because Except
        /// yields distinct values, an id listed twice is added once.
        /// </summary>
        public void UpdateOfflineContacts(int surveyId, List<int> contacts)
        {
            // ToArray loads the existing rows once, so the loops below work on a fixed snapshot
            // rather than re-running the query while rows are removed and added.
            Offline_Contact[] ex = UnitOfWork.Offline_Contact.Where(c => c.SurveyId == surveyId).ToArray();

            foreach (Offline_Contact contact in ex.Where(c => !contacts.Contains(c.UserId)))
            {
                this.UnitOfWork.Offline_Contact.Remove(contact);
            }

            // list contains ids that are not in the database
            foreach (var id in contacts.Except(ex.Select(c => c.UserId)))
            {
                this.UnitOfWork.Offline_Contact.Add(new Offline_Contact
                {
                    SurveyId = surveyId,
                    UserId = id
                });
            }

            this.UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Maps each row of the stored procedure's result to a DTO, in the order the procedure
        /// returns them; no rows yields an empty list.
        /// </summary>
        public IEnumerable<OfflineRespondentColumnDTO> GetOfflineRespondentColumns(int surveyId)
        {
            IList<OfflineRespondentColumnDTO> columns = new List<OfflineRespondentColumnDTO>();
            using (SqlConnection connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand command = new SqlCommand("VX_sp_GetOfflineRespondentColumns", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("surveyId", surveyId);
                    // The using blocks close the reader, command and connection even if execution
                    // or reading throws.
                    connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        // Ordinals are looked up once before the loop; GetOrdinal throws if the
                        // result set lacks one of these column names.
                        var idOrdinal = reader.GetOrdinal("Id");
                        var positionOrdinal = reader.GetOrdinal("Position");
                        var titleOrdinal = reader.GetOrdinal("Title");
                        var variableOrdinal = reader.GetOrdinal("Variable");
                        var variableTypeOrdinal = reader.GetOrdinal("VariableType");
                        var dataTypeOrdinal = reader.GetOrdinal("DataType");

                        while (reader.Read())
                        {
                            // VariableType and DataType are stored as bytes and cast to enums, but
                            // only after IsDBNull, so a database null becomes a null property
                            // instead of a cast.
                            columns.Add(new OfflineRespondentColumnDTO
                            {
                                Id = reader.SafeRead<int>(idOrdinal),
                                Position = reader.SafeRead<int>(positionOrdinal),
                                Title = reader.SafeRead<string>(titleOrdinal),
                                Variable = reader.SafeRead<string>(variableOrdinal),
                                VariableType = reader.IsDBNull(variableTypeOrdinal) ? null : (VariableType)reader.SafeRead<byte>(variableTypeOrdinal),
                                DataType = reader.IsDBNull(dataTypeOrdinal) ? null : (VariableDataType)reader.SafeRead<byte>(dataTypeOrdinal)
                            });
                        }
                    }
                }
            }
            return columns;
        }

        /// <summary>
        /// When Position is null, the new column goes after the existing ones: with 3 columns for
        /// the survey it gets 4. This uses the row count, not the highest stored Position.
        /// </summary>
        public void AddOfflineRespondentColumn(int surveyId, OfflineRespondentColumnDTO column)
        {
            var powerpackColumn = new Model.ClientDatabase.Offline_LayoutRespondentColumn
            {
                SurveyId = surveyId,
                Position = column.Position ?? UnitOfWork.Offline_LayoutRespondentColumn.Count(c => c.SurveyId == surveyId) + 1,
                Title = column.Title,
                Variable = column.Variable
            };
            this.UnitOfWork.Offline_LayoutRespondentColumn.Add(powerpackColumn);

            this.UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Nothing happens if no column has this id within this survey. Position is kept when the
        /// DTO leaves it null, while Title and Variable are always overwritten, null included.
        /// </summary>
        public void UpdateOfflineRespondentColumn(int surveyId, int columnId, OfflineRespondentColumnDTO column)
        {
            var powerpackColumn = UnitOfWork.Offline_LayoutRespondentColumn.FirstOrDefault(c => c.SurveyId == surveyId && c.Id == columnId);
            if (powerpackColumn != null)
            {
                if (column.Position.HasValue)
                    powerpackColumn.Position = column.Position.Value;
                powerpackColumn.Title = column.Title;
                powerpackColumn.Variable = column.Variable;

                this.UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Matching on both survey and column id means a column of another survey is never removed;
        /// remaining columns keep their positions.
        /// </summary>
        public void DeleteOfflineRespondentColumn(int surveyId, int columnId)
        {
            var powerpackColumn = UnitOfWork.Offline_LayoutRespondentColumn.FirstOrDefault(c => c.SurveyId == surveyId && c.Id == columnId);
            if (powerpackColumn != null)
            {
                UnitOfWork.Offline_LayoutRespondentColumn.Remove(powerpackColumn);
                this.UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// SaveChanges is only called when at least one column was found and removed.
        /// </summary>
        public void ClearOfflineRespondentColumn(int surveyId)
        {
            var columns = UnitOfWork.Offline_LayoutRespondentColumn.Where(c => c.SurveyId == surveyId).ToArray();

            if (columns.Length > 0)
            {
                foreach (var co in columns)
                {
                    UnitOfWork.Offline_LayoutRespondentColumn.Remove(co);
                }
                this.UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Stamps the survey with the current UTC time and the user; the survey is expected to
        /// exist in the client database.
        /// </summary>
        public void UpdateModified(int surveyId, int userId)
        {
            var record = UnitOfWork.Surveys.Where(s => s.Id == surveyId).FirstOrDefault();
            record.LastModificationDate = DateTime.UtcNow;
            record.LastModifiedBy = userId;

            this.UnitOfWork.SaveChanges();
        }

        public void UpdateModifiedPublicSurvey(int surveyId, int userId)
        {
            // A separate model on the public content database; its changes are committed by its
            // own SaveChanges, independent of UnitOfWork.
            var publicUnitOfWork = EFDataManager.NewClientModel(DataContext.Config.EvsanoPublicContentDBConnectionString);
            var record = publicUnitOfWork.Surveys.Where(s => s.Id == surveyId).FirstOrDefault();
            record.LastModificationDate = DateTime.UtcNow;
            record.LastModifiedBy = userId;

            publicUnitOfWork.SaveChanges();
        }

        #region Template Gallery Task
        /// <summary>
        /// Hands the provider query, not yet executed, to the data-table helper together with the
        /// table parameters and "Id".
        /// </summary>
        public DataTableResultDTO GetSurveyProviders(DataTableParamsDTO tableParams)
        {
            return tableParams.GetDataTableResult(GetSurveyProviders(), false, "Id", true);
        }

        /// <summary>
        /// All survey providers, with the names of the users who created and last modified them.
        /// </summary>
        public IQueryable<SurveyProviderDTO> GetSurveyProviders()
        {
            // Both joins are left joins (into plus DefaultIfEmpty), so a provider still appears
            // when its creator or modifier user row is missing; the UserName then comes back null
            // in the translated query.
            return from provider in UnitOfWork.SurveyProviders
                   join creator in UnitOfWork.Users on provider.CreatedBy equals creator.Id into creators
                   from creator in creators.DefaultIfEmpty()
                   join modifier in UnitOfWork.Users on provider.ModifiedBy equals modifier.Id into modifiers
                   from modifier in modifiers.DefaultIfEmpty()
                   select new SurveyProviderDTO
                   {
                       Id = provider.Id,
                       Name = provider.Name,
                       CompletedURL = provider.CompletedURL,
                       ScreenedOutURL = provider.ScreenedOutURL,
                       OutOfQuotaURL = provider.OutOfQuotaURL,
                       CreatedBy = creator.UserName,
                       CreationDate = provider.CreationDate,
                       ModifiedBy = modifier.UserName,
                       ModificationDate = provider.ModificationDate
                   };
        }

        public SurveyProviderDTO GetSurveyProvider(int id)
        {
            // Filtering the composed query keeps this a single database query; null when no
            // provider has this id.
            return GetSurveyProviders().Where(provider => provider.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// The provider keeps the Id given in the DTO, creator and modifier are both set to userId
        /// with the current UTC time, and parent and child rows are saved by one SaveChanges.
        /// </summary>
        public void AddSurveyProvider(SurveyProviderDTO surveyProvider, IEnumerable<string> surveyProviderIds, int userId)
        {
            var entity = new SurveyProvider
            {
                Id = surveyProvider.Id,
                Name = surveyProvider.Name,
                CompletedURL = surveyProvider.CompletedURL,
                OutOfQuotaURL = surveyProvider.OutOfQuotaURL,
                ScreenedOutURL = surveyProvider.ScreenedOutURL,

                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModificationDate = DateTime.UtcNow
            };

            UnitOfWork.SurveyProviders.Add(entity);
            // Duplicates are dropped ignoring case, keeping the first spelling: ["abc", "ABC",
            // "x"] stores "abc" and "x".
            foreach (var surveyProviderId in surveyProviderIds.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                entity.SurveyProviderIds.Add(new SurveyProviderIdEntity
                {
                    ProviderId = surveyProviderId
                });
            }
            UnitOfWork.SaveChanges();
        }

        public void UpdateSurveyProvider(SurveyProviderDTO surveyProvider, IEnumerable<string> surveyProviderIds, int userId)
        {
            // Include loads the provider's current id rows so the comparison below sees all of
            // them.
            var entity = UnitOfWork.SurveyProviders.Include("SurveyProviderIds").FirstOrDefault(entity => entity.Id == surveyProvider.Id);
            if (entity != null)
            {
                entity.Name = surveyProvider.Name;
                entity.CompletedURL = surveyProvider.CompletedURL;
                entity.OutOfQuotaURL = surveyProvider.OutOfQuotaURL;
                entity.ScreenedOutURL = surveyProvider.ScreenedOutURL;

                entity.ModifiedBy = userId;
                entity.ModificationDate = DateTime.UtcNow;

                // Each existing id found in the case-insensitive set is removed from it and kept;
                // one not found is deleted; what is left in the set is added. Example: stored
                // {"a", "b"} and new ["B", "c"] keep "b" as stored, delete "a" and add "c".
                var idSet = surveyProviderIds.ToHashSet(StringComparer.OrdinalIgnoreCase);
                // ToList takes a copy, because removing children changes the collection being
                // walked.
                foreach (var surveyProviderIdEntity in entity.SurveyProviderIds.ToList())
                {
                    if (!idSet.Remove(surveyProviderIdEntity.ProviderId))
                    {
                        UnitOfWork.SurveyProviderIds.Remove(surveyProviderIdEntity);
                    }
                }

                foreach (var id in idSet)
                {
                    entity.SurveyProviderIds.Add(new SurveyProviderIdEntity
                    {
                        ProviderId = id
                    });
                }

                UnitOfWork.SaveChanges();
            }
            else
            {
                // A missing provider throws ItemNotFoundException and nothing is saved.
                throw new ItemNotFoundException(surveyProvider.Id, surveyProvider.Name);
            }
        }

        /// <summary>
        /// Every removal is staged first and committed by a single SaveChanges at the end.
        /// </summary>
        public void DeleteSurveyProviders(int[] itemIds)
        {
            foreach (var id in itemIds)
            {
                var record = UnitOfWork.SurveyProviders.FirstOrDefault(def => def.Id == id);
                UnitOfWork.SurveyProviders.Remove(record);
            }
            UnitOfWork.SaveChanges();
        }

        public IEnumerable<string> GetSurveyProviderIds(int surveyProviderId)
        {
            // Returns a deferred query; it runs against the database each time it is enumerated.
            return UnitOfWork.SurveyProviderIds.Where(entity => entity.SurveyProviderId == surveyProviderId).Select(entity => entity.ProviderId);
        }

        /// <summary>
        /// True when none of the given ids is already used by a different provider; ids owned by
        /// this provider itself do not count. Example: checking ["x"] for provider 5 gives false if
        /// provider 7 owns "x". The comparison runs in the database, so its collation decides case
        /// matching.
        /// </summary>
        public bool ValidateSurveyProviderIds(int surveyProviderId, IEnumerable<string> surveyProviderIds)
        {
            return !UnitOfWork.SurveyProviderIds.Any(entity => entity.SurveyProviderId != surveyProviderId && surveyProviderIds.Contains(entity.ProviderId));
        }
        #endregion

        public void SetSurveyDefaultOutgoingMailConfiguration(int surveyId, int outgoingMailConfigurationId)
        {
            // This connection string is built for the A4S client database, unlike the connection
            // used for the offline column procedure.
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var command = new SqlCommand("A4S_sp_SetSurveyDefaultOutgoingMailConfiguration", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // Parameters only need to be in place before ExecuteNonQuery; adding them
                    // after opening the connection is fine.
                    connection.Open();
                    command.Parameters.AddWithValue("@SurveyId", surveyId);
                    command.Parameters.AddWithValue("@OutgoingMailConfigurationId", outgoingMailConfigurationId);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Null when the procedure returns no rows; with several rows, the last row read wins.
        /// </summary>
        public int? GetSurveyDefaultOutgoingMailConfigurationId(int surveyId)
        {
            int? id = null;
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var command = new SqlCommand("A4S_sp_GetSurveyDefaultOutgoingMailConfigurationId", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    connection.Open();
                    command.Parameters.AddWithValue("@SurveyId", surveyId);
                    using (var reader = command.ExecuteReader())
                    {
                        var idOrdinal = reader.GetOrdinal("OutgoingMailConfigurationId");

                        while (reader.Read())
                        {
                            id = reader.GetInt32(idOrdinal);
                        }
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Returns the id of an existing folder with the same name under the same parent, compared
        /// in lower case, instead of creating a duplicate.
        /// </summary>
        public int CreateFolderForPublicTemplates(int userId, string name, int parentFolderId, int? defaultThemeId, bool publicDefaultTheme)
        {
            var folder = UnitOfWork.SurveyFolders.FirstOrDefault(f => f.ParentFolderId == parentFolderId && f.Name.ToLower() == name.ToLower());
            if (folder != null) { return folder.Id; }

            var utcNow = DateTime.UtcNow;

            // A SurveySeed row is created first so the new folder takes the Id the seed table
            // generates.
            var surveyId = new SurveySeed
            {
                CreationDate = utcNow,
            };
            UnitOfWork.SurveySeeds.Add(surveyId);
            // This save has to come first so the seed's generated Id is filled in before it is
            // copied into the folder.
            this.UnitOfWork.SaveChanges();

            var newFolder = new SurveyFolder
            {
                Id = surveyId.Id,
                ParentFolderId = parentFolderId,
                Name = name,
                DefaultThemeId = defaultThemeId,
                PublicDefaultTheme = publicDefaultTheme,
                CreatedBy = userId,
                CreationDate = utcNow,
                LastModifiedBy = userId,
                LastModificationDate = utcNow,
                Status = 1
            };

            UnitOfWork.SurveyFolders.Add(newFolder);

            // The folder is committed in a second SaveChanges, after the seed row was already
            // saved.
            this.UnitOfWork.SaveChanges();

            return newFolder.Id;
        }

        #region Data POCO Builders

        /// <summary>
        /// Reads settings from the public content database through a new model for each call; null
        /// when the survey is not found there. Nullable action and mode columns fall back to fixed
        /// enum values (1 for the actions, 0 for access mode and save-and-continue) before casting.
        /// </summary>
        public virtual SurveySettingsDTO GetPublicSurveySettings(int surveyId)
        {
            var result = EFDataManager.NewClientModel(DataContext.Config.EvsanoPublicContentDBConnectionString).Surveys.Where(s => s.Id == surveyId).Select(s => new SurveySettingsDTO
            {
                Id = s.Id,
                Name = s.Name,
                Description = s.Description,
                Status = (SurveyStatus)s.Status,
                InputRequired = s.InputRequired,
                AllowBackwardJumps = s.AllowBackwardJumps,
                TerminationAction = (TerminationActions)(s.TerminationAction != null ? s.TerminationAction : 1),
                TerminationUrl = s.TerminationUrl,
                QuotaMetOrCloseAction = (QuotaMetOrCloseActions)(s.QuotaMetOrCloseAction != null ? s.QuotaMetOrCloseAction : 1),
                QuotaMetOrCloseUrl = s.QuotaMetOrCloseUrl,
                InactiveSurveyAction = (TerminationActions)(s.InactiveSurveyAction != null ? s.InactiveSurveyAction : 1),
                InactiveSurveyUrl = s.InactiveSurveyUrl,
                SurveyReaccessAction = (SurveyReaccessActions)(s.SurveyReaccessAction != null ? s.SurveyReaccessAction : 1),
                SurveyReaccessUrl = s.SurveyReaccessUrl,
                SurveyAccessMode = (SurveyAccessModes)(s.SurveyAccessMode != null ? s.SurveyAccessMode : 0),
                SurveyPassword = s.SurveyPassword,
                SurveyLoginPageUrl = s.SurveyLoginPageUrl,
                PreventSurveyIndexing = s.PreventSurveyIndexing,
                StartDate = s.StartDate,
                EndDate = s.EndDate,
                SessionTimeout = s.SessionTimeout,
                MaxActiveSessions = s.MaxActiveSessions,
                AllowSaveNContinue = (AllowSaveNContinueOptions)(s.AllowSaveNContinue != null ? s.AllowSaveNContinue : 0),
                AutomaticDataCleaning = s.AutomaticDataCleaning,
                AllowLowerCaseInOpenEnds = s.AllowLowerCaseInOpenEnds,
                AutoGeneratePinMask = s.AutoGeneratePinMask,
                IsCompleted = s.IsCompleted,
                CustomSurveyIdentifier = s.CustomSurveyIdentifier,
                CustomDomain = s.CustomDomain,
                IsCAPI = s.IsCAPI,
                EnableLegacyBrowserWarning = s.EnableLegacyBrowserWarning,
            }).FirstOrDefault();
            // The trace is written after the query whether or not a survey was found.
            Torrira.Diagnostic.Logger.Trace("LoadSettingLabels");

            return result;
        }

        #endregion
    }
}
