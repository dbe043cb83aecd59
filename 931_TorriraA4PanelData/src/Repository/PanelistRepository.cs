/*
 * Reads and changes a panel's panelists through one Entity Framework context shared by every
 * method of an instance. Filtered paging, id lists, CSV exports, respondent deletion, rewards and
 * sample checks instead use raw SQL on connections opened per call. Members is the query behind
 * the duplicate and name checks, status changes, anonymization by panel, deletion of a whole panel
 * and rewards; other lookups and deletions by id go to the Panelists set directly. When the panel
 * keeps versions, a version is written through PanelQuery on its own connection: before an update
 * or anonymization is saved, and after a creation. UpdatePanelistProperty writes through SQL and
 * then reloads any tracked copy, so the shared context does not keep old values.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades.Panel;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    /// <summary>
    /// The panelists of a panel database: one PanelContext for the life of the repository, every
    /// change stamped with the userId given at construction. Panelists that an importation has
    /// staged but not committed (unprocessed, in error or suspected duplicates) are not panel
    /// members: lookups of members, activation and rewards pass them by.
    /// </summary>
    public class PanelistRepository : IPanelistRepository
    {
        /// <summary>
        /// Members excludes every status listed here. A new staging status must be added to this
        /// array, or its panelists will count as members for activation, rewards, duplicate checks,
        /// anonymization and deletion by panel. The values are cast to int because Members compares
        /// against (int)p.Status.
        /// </summary>
        private static readonly int[] StagedStatuses =
        {
            (int)PanelistStatus.Unprocessed, (int)PanelistStatus.Error, (int)PanelistStatus.FileDuplicate,
            (int)PanelistStatus.PanelDuplicate, (int)PanelistStatus.DuplicateSuspected,
            (int)PanelistStatus.FileDuplicationSuspected, (int)PanelistStatus.PanelDuplicationSuspected
        };

        /// <summary>
        /// Shared by every method of the instance. Entities it loads stay tracked between calls, so
        /// a SaveChanges in one method also writes any other tracked change still pending.
        /// </summary>
        private readonly PanelContext context;
        /// <summary>
        /// Used for the context, for every raw SqlConnection, and for the other repositories this
        /// class creates on demand; each of those has its own context.
        /// </summary>
        private readonly string connectionString;
        /// <summary>
        /// Stamped as ModifiedBy or CreatedBy on each change made here and passed on to version
        /// creation, the reward procedure and the sample link.
        /// </summary>
        private readonly int userId;

        public PanelistRepository(string connectionString, int userId)
        {
            this.connectionString = connectionString;
            this.userId = userId;
            context = new PanelContext(connectionString);
        }

        /// <summary>
        /// Returns a composable query, not a list, so callers add their own Where or Select and the
        /// whole runs as one SQL statement, with the staged statuses as a NOT IN list. For example,
        /// a panelist of panel 5 with status Error is left out of Members(5), yet GetPanelist still
        /// finds it by id.
        /// </summary>
        private IQueryable<Panelist> Members(int panelId)
        {
            return context.Panelists.Where(p => p.PanelId == panelId && !StagedStatuses.Contains((int)p.Status));
        }

        #region Reading

        /// <summary>
        /// Looks the panelist up by id alone, so a staged panelist is found too; an unknown id
        /// gives null. With details, ToDTO reads the groups and attributes through the entity's
        /// navigation properties.
        /// </summary>
        public PanelistDTO GetPanelist(int panelistId, bool includesDetails = true)
        {
            return ToDTO(context.Panelists.FirstOrDefault(p => p.Id == panelistId), includesDetails);
        }

        /// <summary>
        /// Staged rows are included. If several rows of the panel share the user name, such as a
        /// member and a staged duplicate, FirstOrDefault takes whichever the database returns
        /// first, since no order is given.
        /// </summary>
        public PanelistDTO GetPanelist(int panelId, string username, bool includesDetails = true)
        {
            return ToDTO(context.Panelists.FirstOrDefault(p => p.PanelId == panelId && p.UserName == username), includesDetails);
        }

        /// <summary>
        /// Same lookup as above but limited to members, so a staged row with the same user name is
        /// never returned.
        /// </summary>
        public PanelistDTO GetCommitedPanelist(int panelId, string username, bool includesDetails = true)
        {
            return ToDTO(Members(panelId).FirstOrDefault(p => p.UserName == username), includesDetails);
        }

        /// <summary>
        /// The cast to int? makes an unknown panelist id give null instead of 0.
        /// </summary>
        public int? GetPanelId(int panelistId)
        {
            return context.Panelists.Where(p => p.Id == panelistId).Select(p => (int?)p.PanelId).FirstOrDefault();
        }

        /// <summary>
        /// Counts only Active panelists, not Inactive ones or any other status. GetActivePanelists
        /// reports this number as TotalRecords.
        /// </summary>
        public int GetPanelistsCount(int panelId)
        {
            return context.Panelists.Count(p => p.PanelId == panelId && p.Status == (byte)PanelistStatus.Active);
        }

        public IEnumerable<PanelistDTO> GetDuplicatePanelists(PanelistDTO panelist)
        {
            // Another member of the same panel with the same user name or e-mail address.
            string userName = string.IsNullOrEmpty(panelist.UserName) ? null : panelist.UserName;
            // A blank value becomes null so the query never pairs two panelists on an empty name
            // or e-mail. With both blank, the result is empty.
            string email = string.IsNullOrEmpty(panelist.Email) ? null : panelist.Email;
            // The panelist itself is excluded by Id. The first ToArray runs the query; ToDTO then
            // runs in memory on the loaded entities, since it cannot be translated into SQL.
            return Members(panelist.PanelId)
                .Where(p => p.Id != panelist.Id && ((userName != null && p.UserName == userName) || (email != null && p.Email == email)))
                .ToArray()
                .Select(p => ToDTO(p, true))
                .ToArray();
        }

        /// <summary>
        /// Only ids that belong to the panel and are still waiting for e-mail activation come back;
        /// other ids in the list are dropped. The list's Contains becomes an IN list in SQL.
        /// </summary>
        public IEnumerable<PanelistDTO> GetNotConfirmedPanelistsId(int panelId, List<int> panelistIds)
        {
            return context.Panelists
                .Where(p => p.PanelId == panelId && panelistIds.Contains(p.Id) && p.Status == (byte)PanelistStatus.EmailActivationRequired)
                .ToArray()
                .Select(p => ToDTO(p, false))
                .ToArray();
        }

        /// <summary>
        /// Delegates to a new PanelistAttributeRepository with its own context, so the attributes
        /// returned are not the entities tracked by this repository.
        /// </summary>
        public IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId)
        {
            return new PanelistAttributeRepository(connectionString, userId).GetPanelistAttributes(panelistId);
        }

        public List<PanelistVersionDTO> GetPanelistVersions(int panelistId)
        {
            // Versions come newest first, and their stored byte status is cast to
            // PanelistVersionChange.
            return context.PanelistVersions.Where(v => v.PanelistId == panelistId).OrderByDescending(v => v.CreatedOn)
                .Select(v => new PanelistVersionDTO { Id = v.Id, PanelistId = v.PanelistId, Status = (PanelistVersionChange)v.Status, CreatedOn = v.CreatedOn })
                .ToList();
        }

        public PanelistVersionDatasDTO GetPanelistVersion(int panelistId, int versionId)
        {
            // Both Include calls load the version's attributes and its version row in the same
            // query. No data for the panelist and version id pair gives null.
            var data = context.PanelistVersionDatas.Include("PanelistVersionDataAttributes").Include("PanelistVersion")
                .FirstOrDefault(d => d.PanelistVersionPanelistId == panelistId && d.PanelistVersionId == versionId);
            if (data == null)
                return null;

            var version = data.ToDTO();
            version.Status = (PanelistVersionChange)data.PanelistVersion.Status;
            // The rebuilt attributes carry only panelist id, name and value; they carry no
            // definition id or import value.
            version.Attributes = data.PanelistVersionDataAttributes.Select(a => new PanelistAttributeDTO { PanelistId = panelistId, Name = a.Name, Value = a.Value }).ToArray();
            return version;
        }

        public IEnumerable<ValueLabelDTO<int>> GetPanelistImportsForDropDown(int panelId)
        {
            // The query selects an anonymous type and builds ValueLabelDTO only after ToArray,
            // because LINQ to Entities cannot translate a constructor that takes parameters.
            return context.PanelistImports.Where(i => i.PanelId == panelId).OrderByDescending(i => i.CreatedOn)
                .Select(i => new { i.Id, i.Filename }).ToArray()
                .Select(i => new ValueLabelDTO<int>(i.Id, i.Filename)).ToArray();
        }

        public int GetPanelRequiredFields(int panelId)
        {
            return new PanelRepository(connectionString, userId).GetPanelRequiredFields(panelId);
        }

        public PanelPropertiesDTO GetPanelProperties(int panelId)
        {
            return new PanelRepository(connectionString, userId).GetPanelProperties(panelId);
        }

        public string GetPanelFiltersConfiguration(int Id)
        {
            // A filter id that the filter repository does not return gives null through the ?.
            // operator.
            return new PanelistFilterRepository(connectionString).GetPanelistFilter(Id)?.Configuration;
        }

        public CustomExportQueryDTO GetCustomExport(int id)
        {
            return new PanelCustomExportRepository(connectionString).GetCustomExport(id);
        }

        public IEnumerable<PanelSampleDTO> GetDynamicSamples(int panelId)
        {
            // Keeps only the panel's samples flagged Dynamic.
            return new PanelSampleRepository(connectionString, userId).GetSamples(panelId).Where(s => s.Dynamic).ToArray();
        }

        public PanelSampleDTO GetSample(int panelId, int sampleId)
        {
            // The sample is loaded through another repository, then its panel is checked against
            // this context. An unknown sample, or a sample of another panel, gives null. A sample
            // missing from this context reads its panel as 0 and also fails, unless panelId is 0.
            var sample = new PanelSampleRepository(connectionString, userId).GetById(sampleId);
            if (sample == null || context.Samples.Where(s => s.Id == sampleId).Select(s => s.PanelId).FirstOrDefault() != panelId)
                return null;
            sample.PanelId = panelId;
            return sample;
        }

        /// <summary>
        /// The panelists of a sample as a query that a custom export puts in place of its {filter}.
        /// </summary>
        public string GetPanelistsFilterForSampleId(int sampleId)
        {
            // The id is an int written with the invariant culture, so the text holds only digits
            // and possibly a minus sign. WITH (NOLOCK) reads without taking shared locks, so rows
            // of transactions not yet committed can appear.
            return "SELECT panelist.* FROM [Panelists] panelist WITH (NOLOCK) INNER JOIN [SamplePanelist] sp WITH (NOLOCK) ON sp.[Panelists_Id] = panelist.[Id] WHERE sp.[Samples_Id] = "
                + sampleId.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Filtered reading (SQL built by the panelist filter)

        public IEnumerable<PanelistDTO> FindPanelists(int panelId, PanelistFilterDefinition filterDefinition, bool includeAttributes, int pageStart, int pageLenght)
        {
            // A caller's definition object is changed in place, and its PanelId is overwritten
            // with panelId.
            filterDefinition = filterDefinition ?? new PanelistFilterDefinition();
            filterDefinition.PanelId = panelId;
            // OFFSET requires the ORDER BY on Id. For example, pageStart 40 and pageLength 20
            // return the 41st to 60th matching panelists by id.
            string query = "SELECT * FROM (" + new PanelistFilterQueryBuilder(filterDefinition).BuildFindPanelistsQuery()
                + ") AS found ORDER BY [Id] OFFSET @pageStart ROWS FETCH NEXT @pageLength ROWS ONLY";
            // The paged query goes into the join template's placeholder. Ordering by panelist id,
            // then definition id, keeps all rows of one panelist together, and the reading loop
            // below depends on that.
            if (includeAttributes)
                query = string.Format(PanelistFilterQueryBuilder.PanelistAttributesJoinQuery, query) + " ORDER BY topquery.[Id], ad.[Id]";

            var panelists = new List<PanelistDTO>();
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(query, connection))
            {
                // CommandTimeout is in seconds; 900 is the default given to GetInt for this
                // setting.
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                command.Parameters.AddWithValue("@pageStart", pageStart);
                command.Parameters.AddWithValue("@pageLength", pageLenght);
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    PanelistDTO current = null;
                    while (reader.Read())
                    {
                        int id = (int)reader["Id"];
                        // A new DTO starts whenever the Id changes. For example, rows (7, a1), (7,
                        // a2), (9, a1) give two panelists, 7 with two attributes and 9 with one.
                        // Without attributes, each row is its own panelist.
                        if (current == null || current.Id != id)
                        {
                            current = ReadPanelist(reader);
                            panelists.Add(current);
                        }
                        if (includeAttributes)
                        {
                            // The "as" casts turn a DBNull name, value or modification time into
                            // null, while a DBNull definition id would throw on its direct int
                            // cast.
                            current.PanelistAttributes.Add(new PanelistAttributeDTO
                            {
                                PanelistId = id,
                                AttributeDefinitionId = (int)reader["AttributeDefinitionId"],
                                Name = reader["Name"] as string,
                                Value = reader["Value"] as string,
                                LastModification = reader["AttributeLastModification"] as DateTime?
                            });
                        }
                    }
                }
            }
            return panelists;
        }

        public DataTableResultDTO GetActivePanelists(int clientId, int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, bool canReadPII, IDictionary<string, string> attributes)
        {
            // As in FindPanelists, the given definition is changed in place, with ClientId and
            // PanelId overwritten.
            filterDefinition = filterDefinition ?? new PanelistFilterDefinition();
            filterDefinition.ClientId = clientId;
            filterDefinition.PanelId = panelId;
            var queryBuilder = new PanelistFilterQueryBuilder(filterDefinition, attributes);
            string select = queryBuilder.BuildQuery(null, dataTableOptions);

            List<PanelistDTO> data;
            int totalDisplayed;
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The count and the page read share one open connection. The count covers the
                // filter plus the search, which is what TotalDisplayedRecords reports.
                totalDisplayed = DataTableHelper.ExecuteCount(select, connection, dataTableOptions.Search, true);
                data = DataTableHelper.ExecuteRead<PanelistDTO>(select, dataTableOptions, connection, queryBuilder.GroupJoinQuery, true);
            }

            // Personal fields are replaced by the placeholder. UpdatePanelist recognizes that same
            // placeholder when the form comes back and keeps the stored values.
            if (!canReadPII)
            {
                foreach (var panelist in data)
                    panelist.ReplacePersonalDataWithPlaceholder();
            }

            // TotalRecords comes from a separate context query of Active panelists in the panel,
            // independent of the filter. Echo is returned as received.
            return new DataTableResultDTO
            {
                Echo = dataTableOptions.Echo,
                Data = data,
                TotalRecords = GetPanelistsCount(panelId),
                TotalDisplayedRecords = totalDisplayed
            };
        }

        public List<int> GetActiveAndInactivePanelistsId(int panelId, PanelistFilterDefinition filterDefinition, string search, IDictionary<string, string> selectedAttributes, bool canReadPii)
        {
            filterDefinition = filterDefinition ?? new PanelistFilterDefinition();
            filterDefinition.PanelId = panelId;
            // Without the right to read personal information, the search may not reveal who
            // matches on it: the personal fields are then not searched.
            string query = new PanelistFilterQueryBuilder(filterDefinition, selectedAttributes).BuildIdQuery(null, canReadPii ? search : null);

            var ids = new List<int>();
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("sp_executesql", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                command.Parameters.AddWithValue("@stmt", query);
                command.Parameters.AddWithValue("@params", "@searchText nvarchar(255)");
                command.Parameters.AddWithValue("@searchText", DataTableHelper.GetSearchText(search));
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // The first column of the id query must be an int panelist id; GetInt32 throws
                    // on any other type.
                    while (reader.Read())
                        ids.Add(reader.GetInt32(0));
                }
            }
            return ids;
        }

        /// <summary>
        /// Runs the composed export query and writes its rows, with a header line, as CSV.
        /// </summary>
        public void GenerateCustomExportFile(string completeQuery, string completeFileName)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(completeQuery, connection))
            {
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                connection.Open();
                // The reader is opened before the file. If the query fails, StreamWriter is never
                // created and an existing file keeps its content; otherwise the file is
                // overwritten and written as UTF-8.
                using (var reader = command.ExecuteReader())
                using (var writer = new StreamWriter(completeFileName, false, Encoding.UTF8))
                {
                    CsvHelper.GenerateCSV(reader, writer);
                }
            }
        }

        #endregion

        #region Creating and updating

        public void ValidatePanelistName(int panelId, int panelistId, string userName)
        {
            // Only members count, so a staged row with the same name is no conflict, and the
            // panelist being edited is excluded. A null or empty name never conflicts.
            if (!string.IsNullOrEmpty(userName) && Members(panelId).Any(p => p.Id != panelistId && p.UserName == userName))
                throw new UniqueFieldException(nameof(Panelist.UserName));
        }

        public void ValidatePanelistPasswordMatch(string password, string passwordConfirmation)
        {
            // Null and empty are treated alike, and the comparison is ordinal, so case counts. For
            // example, null against "" passes, while "Abc" against "abc" throws.
            if (!string.Equals(password ?? string.Empty, passwordConfirmation ?? string.Empty, StringComparison.Ordinal))
                throw new PanelistPasswordConfirmationDoNotMatchException();
        }

        public PanelistDTO CreatePanelist(int panelId, PanelistDTO panelist, Dictionary<int, string> attributeValues, List<int> groupIds)
        {
            DateTime now = DateTime.UtcNow;
            // PanelId must be set here, before SetGroups, which picks only the groups of
            // entity.PanelId. The status is taken from the DTO as given.
            var entity = new Panelist
            {
                PanelId = panelId,
                CreatedOn = now,
                ModifiedOn = now,
                ModifiedBy = userId,
                ActivationCode = panelist.ActivationCode,
                Status = (byte)panelist.Status
            };
            CopyFields(panelist, entity);
            // An empty password leaves Salt and PasswordHash unset.
            SetPassword(entity, panelist.Password);
            SetGroups(entity, groupIds);
            SetAttributes(entity, attributeValues, now);

            context.Panelists.Add(entity);
            // One SaveChanges inserts the panelist together with its group links and attributes.
            context.SaveChanges();

            // The caller's DTO is filled with the generated id and hash and then returned; no new
            // object is created.
            panelist.Id = entity.Id;
            panelist.CreatedOn = now;
            panelist.Salt = entity.Salt;
            panelist.PasswordHash = entity.PasswordHash;
            // The version is written after the save because it needs the row and its generated id.
            if (IsVersioned(panelId))
                CreatePanelistVersion(entity.Id, PanelistVersionChange.Created, userId);
            return panelist;
        }

        /// <summary>
        /// Writes the panelist's fields; an empty password keeps the stored one. Null attributes or
        /// groups leave them as they are. Without the right to read personal information, a
        /// personal field that comes back as the placeholder it was shown keeps its stored value.
        /// </summary>
        public void UpdatePanelist(int panelId, int panelistId, PanelistDTO panelist, Dictionary<int, string> newAttributeValues, List<int> groupIds, bool canReadPII)
        {
            // The panelist must belong to the given panel, whatever its status.
            var entity = context.Panelists.FirstOrDefault(p => p.Id == panelistId && p.PanelId == panelId);
            if (entity == null)
                throw new ItemNotFoundException(panelistId, "Panelist");

            // This runs before SaveChanges below, so the database row still holds its old values
            // when the version is written.
            if (IsVersioned(panelId))
                CreatePanelistVersion(panelistId, PanelistVersionChange.Modified, userId);

            if (!canReadPII)
            {
                string placeholder = Evsano.Resources.Labels.SecurePlaceholder;
                // The caller's DTO is changed here. For example, a user without the right who
                // edits only the phone sends the placeholder back in the three other fields: those
                // get the stored values and the phone gets the new one.
                if (panelist.FirstName == placeholder) panelist.FirstName = entity.FirstName;
                if (panelist.LastName == placeholder) panelist.LastName = entity.LastName;
                if (panelist.Email == placeholder) panelist.Email = entity.Email;
                if (panelist.Phone == placeholder) panelist.Phone = entity.Phone;
            }

            CopyFields(panelist, entity);
            // Status is copied here, not in CopyFields; CreatePanelist sets it in its initializer
            // instead.
            entity.Status = (byte)panelist.Status;
            if (!string.IsNullOrEmpty(panelist.Password))
                SetPassword(entity, panelist.Password);
            entity.ModifiedOn = DateTime.UtcNow;
            entity.ModifiedBy = userId;
            // Null keeps the groups, but an empty list clears them all: Clear runs, and SetGroups
            // then adds nothing.
            if (groupIds != null)
            {
                entity.Groups.Clear();
                SetGroups(entity, groupIds);
            }
            // Only the definition ids given are touched; other attributes keep their values.
            // Attributes share the panelist's ModifiedOn time.
            SetAttributes(entity, newAttributeValues, entity.ModifiedOn);
            context.SaveChanges();
            panelist.Id = panelistId;
        }

        public PanelistDTO UpdatePanelistPassword(int id, string password, bool temporary, bool createVersion)
        {
            // There is no panel check here, and an unknown id gives null.
            var entity = context.Panelists.FirstOrDefault(p => p.Id == id);
            if (entity == null)
                return null;

            // The caller decides on the version; the panel's versioning setting is not read here.
            // The version is written before the new hash is saved.
            if (createVersion)
                CreatePanelistVersion(id, PanelistVersionChange.Modified, userId);

            SetPassword(entity, password);
            // With an empty password, SetPassword changes nothing, but the expiry flag and
            // modification stamp are still written.
            entity.HasExpiredPassword = temporary;
            entity.ModifiedOn = DateTime.UtcNow;
            entity.ModifiedBy = userId;
            context.SaveChanges();
            return ToDTO(entity, false);
        }

        public void UpdatePanelistProperty(int panelistId, string propertyName, object value)
        {
            // The write goes through PanelQuery on its own connection, outside the context. Reload
            // then refreshes any tracked copy, which also discards that copy's unsaved changes.
            PanelQuery.UpdatePanelistProperty(new SqlConnection(connectionString), panelistId, propertyName, value, userId);
            Reload(panelistId);
        }

        /// <summary>
        /// The userId parameter hides the field; calls from this class pass the field.
        /// </summary>
        public void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId)
        {
            PanelQuery.CreatePanelistVersion(new SqlConnection(connectionString), panelistId, change, userId);
        }

        public void AddPanelistSurveyHistory(int panelistId, int respondentId, int surveyId, DispositionCode code)
        {
            // For an unknown panelist, nothing is recorded and no error is raised.
            if (!context.Panelists.Any(p => p.Id == panelistId))
                return;

            // Index counts the events of one panelist, respondent and survey, from 1.
            int last = context.ActivityHistoriesSurveyActivityHistories
                .Where(h => h.ActivityHistory.PanelistId == panelistId && h.ActivityHistory.RespondentId == respondentId && h.ActivityHistory.SurveyId == surveyId)
                .Select(h => (int?)h.Index).Max() ?? 0;

            var history = new ActivityHistory { PanelistId = panelistId, RespondentId = respondentId, SurveyId = surveyId, DateTime = DateTime.UtcNow };
            // The history and its survey record point at each other and are inserted by the same
            // SaveChanges.
            history.ActivityHistoriesSurveyActivityHistory = new ActivityHistoriesSurveyActivityHistory { ActivityHistory = history, Index = last + 1, DispositionCode = (byte)code };
            context.ActivityHistories.Add(history);
            context.SaveChanges();
        }

        #endregion

        #region Status, anonymization and deletion

        public void ActivatePanelists(int panelId, int[] ids)
        {
            // Ids outside the panel, or of staged panelists, are ignored without error.
            SetStatus(Members(panelId).Where(p => ids.Contains(p.Id)), PanelistStatus.Active);
        }

        public void ActivatePanelistsByPanelId(int panelId)
        {
            // Every member of the panel is activated, Inactive ones included, while staged rows
            // stay as they are.
            SetStatus(Members(panelId), PanelistStatus.Active);
        }

        public void DeactivatePanelists(int panelId, int[] ids)
        {
            SetStatus(Members(panelId).Where(p => ids.Contains(p.Id)), PanelistStatus.Inactive);
        }

        public void DeactivatePanelistsByPanelId(int panelId)
        {
            SetStatus(Members(panelId), PanelistStatus.Inactive);
        }

        public void AnonymizePanelists(int[] panelistIds)
        {
            // Without a panel or member filter, staged rows and panelists of any panel in the list
            // are anonymized.
            Anonymize(context.Panelists.Where(p => panelistIds.Contains(p.Id)));
        }

        public void AnonymizePanelistsByPanelId(int panelId, int[] panelistIds)
        {
            // Only members of the panel among the ids are anonymized.
            Anonymize(Members(panelId).Where(p => panelistIds.Contains(p.Id)));
        }

        public void AnonymizePanelistsByPanelId(int panelId)
        {
            Anonymize(Members(panelId));
        }

        public bool DeletePanelist(int id)
        {
            // Any panelist with this id is deleted, whatever its panel or status; false means no
            // such id.
            var panelist = context.Panelists.FirstOrDefault(p => p.Id == id);
            if (panelist == null)
                return false;
            Remove(panelist);
            context.SaveChanges();
            return true;
        }

        public void DeletePanelists(int panelId, int[] ids)
        {
            // The ids are limited to the panel but not to members, so staged rows are deleted too.
            foreach (var panelist in context.Panelists.Where(p => p.PanelId == panelId && ids.Contains(p.Id)).ToArray())
                Remove(panelist);
            context.SaveChanges();
        }

        public void DeletePanelistsByPanelId(int panelId)
        {
            // Only members are deleted; the panel's staged rows stay.
            foreach (var panelist in Members(panelId).ToArray())
                Remove(panelist);
            context.SaveChanges();
        }

        public void DeletePanelistRespondents(int surveyId)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("A4S_sp_DeletePanelistRespondents", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                // All links of the survey are removed by the procedure in one call; no entity of
                // the context changes.
                command.Parameters.AddWithValue("surveyId", surveyId);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public bool DeletePanelistRespondent(int surveyId, int respondentId)
        {
            // Removes the single link of this respondent in the survey; false means there was
            // none.
            var link = context.PanelistRespondents.FirstOrDefault(p => p.SurveyId == surveyId && p.RespondentId == respondentId);
            if (link == null)
                return false;
            context.PanelistRespondents.Remove(link);
            context.SaveChanges();
            return true;
        }

        #endregion

        #region Import resolution

        public bool UpdatePanelistsResolution(int importationId, PanelistStatus statusType, PanelistResolution resolutionType)
        {
            // Selects one import's panelists by their current status. For example, import 12 with
            // PanelDuplicate sets the resolution of every panelist of import 12 that has that
            // status.
            return SetResolution(context.Panelists.Where(p => p.PanelistImportId == importationId && p.Status == (byte)statusType), resolutionType);
        }

        public bool UpdatePanelistResolution(int panelistId, PanelistResolution resolutionType)
        {
            return SetResolution(context.Panelists.Where(p => p.Id == panelistId), resolutionType);
        }

        public bool UpdatePanelistsResolution(int[] panelistIds, PanelistResolution resolutionType)
        {
            return SetResolution(context.Panelists.Where(p => panelistIds.Contains(p.Id)), resolutionType);
        }

        public bool ResetPanelistsResolution(int importationId)
        {
            // Every panelist of the import goes back to None, whatever its status.
            return SetResolution(context.Panelists.Where(p => p.PanelistImportId == importationId), PanelistResolution.None);
        }

        #endregion

        #region Rewards

        /// <summary>
        /// The points are credited or debited through the panel database's reward procedure, which
        /// refuses a debit beyond the panelist's points.
        /// </summary>
        public void GivePanelistReward(int panelistId, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                using (var command = new SqlCommand("VX_sp_AttributePanelistReward", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@panelistId", panelistId);
                    command.Parameters.AddWithValue("@source", (byte)source);
                    command.Parameters.AddWithValue("@sourceId", sourceId);
                    command.Parameters.AddWithValue("@operation", (byte)operation);
                    command.Parameters.AddWithValue("@amount", points);
                    // A null message is sent as an empty string.
                    command.Parameters.AddWithValue("@message", message ?? string.Empty);
                    command.Parameters.AddWithValue("@userId", userId);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                // Every SqlException, not only a refused debit, becomes this ApplicationException
                // with the insufficient-points message, keeping the original as its inner
                // exception. Reward counts it as a failure.
                throw new ApplicationException(Evsano.Resources.ErrorMessages.InsufficientPoints, ex);
            }
        }

        public RewardPanelistsResults GrantRewardToPanelists(int panelId, int[] panelistIds, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            // Requested is the length of the given list. For example, ids {3, 3, 8} with 8 staged
            // give member ids {3}, so FailedCount starts at 2.
            return Reward(Members(panelId).Where(p => panelistIds.Contains(p.Id)).Select(p => p.Id).ToArray(), panelistIds.Length, points, source, sourceId, operation, message);
        }

        public RewardPanelistsResults GrantPanelistRewardByPanelId(int panelId, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            // All members are rewarded, so no failure is counted before the loop.
            var ids = Members(panelId).Select(p => p.Id).ToArray();
            return Reward(ids, ids.Length, points, source, sourceId, operation, message);
        }

        private RewardPanelistsResults Reward(int[] memberIds, int requested, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            // Ids that are not members of the panel count as failed.
            var results = new RewardPanelistsResults { FailedCount = requested - memberIds.Length };
            foreach (int id in memberIds)
            {
                try
                {
                    GivePanelistReward(id, points, source, sourceId, operation, message);
                    results.SuccessCount++;
                }
                catch (ApplicationException)
                {
                    results.FailedCount++;
                }
            }
            return results;
        }

        #endregion

        #region Dynamic samples

        public void ProcessPanelSamplePanelist(int clientId, int panelId, int panelistId, int sampleId, string subQuery, bool autoGeneratePIN, string pinAttributeSource)
        {
            bool matches;
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("SELECT COUNT(*) FROM (" + subQuery + ") AS matching WHERE matching.[Id] = @panelistId", connection))
            {
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                command.Parameters.AddWithValue("@panelistId", panelistId);
                connection.Open();
                matches = (int)command.ExecuteScalar() > 0;
            }
            UpdateSampleMembership(clientId, panelId, panelistId, sampleId, matches, autoGeneratePIN, pinAttributeSource);
        }

        public System.Threading.Tasks.Task ProcessPanelSamplePanelistAsync(int clientId, int panelId, int panelistId, int sampleId, string subQuery, bool autoGeneratePIN, string pinAttributeSource)
        {
            // A new repository runs the work so the background task never uses this instance's
            // context. The task carries the connection string and user id.
            return System.Threading.Tasks.Task.Run(() => new PanelistRepository(connectionString, userId)
                .ProcessPanelSamplePanelist(clientId, panelId, panelistId, sampleId, subQuery, autoGeneratePIN, pinAttributeSource));
        }

        /// <summary>
        /// A panelist who now matches the sample's filter joins it (up to its maximum size, a
        /// negative maximum being none); one who no longer matches leaves it. A panelist who joins a
        /// sample linked to a survey is linked to that survey as the sample's other panelists are,
        /// by the panel database's link procedure, over the one position that the panelist holds
        /// in the sample (panelists ordered by id).
        /// </summary>
        private void UpdateSampleMembership(int clientId, int panelId, int panelistId, int sampleId, bool matches, bool autoGeneratePIN, string pinAttributeSource)
        {
            // Dynamic samples of one panelist are refreshed in parallel, so each call works in a
            // context of its own.
            using (var sampleContext = new PanelContext(connectionString))
            {
                var sample = sampleContext.Samples.FirstOrDefault(s => s.Id == sampleId && s.PanelId == panelId);
                var panelist = sampleContext.Panelists.FirstOrDefault(p => p.Id == panelistId && p.PanelId == panelId);
                // The sample and the panelist must both belong to the panel; otherwise nothing
                // changes.
                if (sample == null || panelist == null)
                    return;

                bool member = sample.Panelists.Any(p => p.Id == panelistId);
                // For example, MaxSize 100 with 100 members keeps the panelist out, and MaxSize -1
                // sets no limit; MaxSize 0 admits no one.
                if (matches && !member && (sample.MaxSize < 0 || sample.Panelists.Count < sample.MaxSize))
                {
                    sample.Panelists.Add(panelist);
                    sample.Size = sample.Panelists.Count;
                    // The membership is saved before the link, because the link runs through
                    // another repository on another connection.
                    sampleContext.SaveChanges();
                    if (sample.SurveyId.HasValue)
                    {
                        // Counting members with a smaller id gives a zero-based position. For
                        // example, with members 4, 9 and 15 after 9 joins, the position is 1, and
                        // the count of 1 links only that panelist.
                        int position = sample.Panelists.Count(p => p.Id < panelistId);
                        new PanelRepository(connectionString, userId).LinkSampleToSurveyBatch(clientId, panelId, sampleId, sample.SurveyId.Value, true, false, 0, autoGeneratePIN, pinAttributeSource, position, 1);
                    }
                }
                else if (!matches && member)
                {
                    // Leaving the sample does not unlink the panelist from the sample's survey
                    // here.
                    sample.Panelists.Remove(panelist);
                    sample.Size = sample.Panelists.Count;
                    sampleContext.SaveChanges();
                }
            }
        }

        #endregion

        #region Helpers

        private bool IsVersioned(int panelId)
        {
            // An unknown panel gives false, the default of bool.
            return context.Panels.Where(p => p.Id == panelId).Select(p => p.EnableVersioning).FirstOrDefault();
        }

        private void Reload(int panelistId)
        {
            // Local searches only the entities this context already tracks, without a query. An
            // untracked panelist is left alone.
            var tracked = context.Panelists.Local.FirstOrDefault(p => p.Id == panelistId);
            if (tracked != null)
                context.Entry(tracked).Reload();
        }

        private static void CopyFields(PanelistDTO panelist, Panelist entity)
        {
            // Status, password, groups and attributes are not copied here; callers set those
            // separately.
            entity.FirstName = panelist.FirstName;
            entity.LastName = panelist.LastName;
            entity.UserName = panelist.UserName;
            entity.Email = panelist.Email;
            entity.Phone = panelist.Phone;
            entity.Gender = (byte)panelist.Gender;
            entity.DateOfBirth = panelist.DateOfBirth;
            entity.Language = panelist.Language;
            entity.TimeZone = panelist.TimeZone;
        }

        private static void SetPassword(Panelist entity, string password)
        {
            if (string.IsNullOrEmpty(password))
                return;
            // A new salt is drawn on every change, so setting the same password again gives a
            // different hash.
            entity.Salt = SecureHashing.GenerateSalt(64);
            entity.PasswordHash = SecureHashing.HashPasswordWithSalt(password, entity.Salt);
        }

        private void SetGroups(Panelist entity, List<int> groupIds)
        {
            // Groups are added to those already held, and only groups of the entity's panel are
            // taken; unknown ids are ignored.
            if (groupIds == null || groupIds.Count == 0)
                return;
            foreach (var group in context.Groups.Where(g => g.PanelId == entity.PanelId && groupIds.Contains(g.Id)).ToArray())
                entity.Groups.Add(group);
        }

        /// <summary>
        /// Attribute values by definition id; an attribute not yet held is added.
        /// </summary>
        private void SetAttributes(Panelist entity, Dictionary<int, string> values, DateTime now)
        {
            if (values == null)
                return;
            foreach (var value in values)
            {
                var attribute = entity.PanelistAttributes.FirstOrDefault(a => a.AttributeDefinitionId == value.Key);
                if (attribute == null)
                {
                    attribute = new PanelistAttribute { AttributeDefinitionId = value.Key, CreatedOn = now, CreatedBy = userId };
                    entity.PanelistAttributes.Add(attribute);
                }
                else if (attribute.Value == value.Value)
                {
                    continue;
                }
                attribute.Value = value.Value;
                attribute.ModifiedOn = now;
                attribute.ModifiedBy = userId;
            }
        }

        private void SetStatus(IQueryable<Panelist> panelists, PanelistStatus status)
        {
            DateTime now = DateTime.UtcNow;
            // All rows are loaded and then saved together with one shared timestamp.
            foreach (var panelist in panelists.ToArray())
            {
                panelist.Status = (byte)status;
                panelist.ModifiedOn = now;
                panelist.ModifiedBy = userId;
            }
            context.SaveChanges();
        }

        private bool SetResolution(IQueryable<Panelist> panelists, PanelistResolution resolution)
        {
            var found = panelists.ToArray();
            foreach (var panelist in found)
                panelist.Resolution = (byte)resolution;
            context.SaveChanges();
            // True when at least one row was found, even if it already had this resolution.
            return found.Length > 0;
        }

        /// <summary>
        /// Clears the personal fields (those PanelistDTO marks personal) and the anonymizable
        /// attributes, after a version of the panelist as it was when the panel keeps versions.
        /// </summary>
        private void Anonymize(IQueryable<Panelist> panelists)
        {
            DateTime now = DateTime.UtcNow;
            // Include loads the attributes and their definitions in the same query, so
            // IsAnonymizable is known for each attribute.
            foreach (var panelist in System.Data.Entity.QueryableExtensions.Include(panelists, "PanelistAttributes.AttributeDefinition").ToArray())
            {
                // An already anonymized panelist is skipped, so no second version is written for
                // it.
                if (panelist.IsAnonymized)
                    continue;
                if (IsVersioned(panelist.PanelId))
                    CreatePanelistVersion(panelist.Id, PanelistVersionChange.Anonymized, userId);
                // Only these four fields of the panelist row are cleared.
                panelist.FirstName = string.Empty;
                panelist.LastName = string.Empty;
                panelist.Email = string.Empty;
                panelist.Phone = string.Empty;
                panelist.IsAnonymized = true;
                panelist.ModifiedOn = now;
                panelist.ModifiedBy = userId;
                foreach (var attribute in panelist.PanelistAttributes.Where(a => a.AttributeDefinition.IsAnonymizable))
                {
                    attribute.Value = string.Empty;
                    attribute.ImportValue = string.Empty;
                    attribute.ModifiedOn = now;
                    attribute.ModifiedBy = userId;
                }
            }
            context.SaveChanges();
        }

        private void Remove(Panelist panelist)
        {
            // Clearing both many-to-many collections makes Entity Framework delete the join rows
            // in PanelistGroup and SamplePanelist along with the panelist.
            panelist.Groups.Clear();
            panelist.Samples.Clear();
            context.Panelists.Remove(panelist);
        }

        private PanelistDTO ToDTO(Panelist panelist, bool includesDetails)
        {
            // A null entity gives null, which is how the lookups above report a panelist that was
            // not found.
            if (panelist == null)
                return null;

            var dto = new PanelistDTO
            {
                Id = panelist.Id,
                PanelId = panelist.PanelId,
                Email = panelist.Email,
                Phone = panelist.Phone,
                FirstName = panelist.FirstName,
                LastName = panelist.LastName,
                UserName = panelist.UserName,
                Points = panelist.Points,
                IsAnonymized = panelist.IsAnonymized,
                Status = (PanelistStatus)panelist.Status,
                PasswordHash = panelist.PasswordHash,
                Salt = panelist.Salt,
                Gender = (Gender)panelist.Gender,
                DateOfBirth = panelist.DateOfBirth,
                CreatedOn = panelist.CreatedOn,
                ConfirmedOn = panelist.ConfirmedOn,
                Language = panelist.Language,
                TimeZone = panelist.TimeZone,
                ActivationCode = panelist.ActivationCode,
                LastModification = panelist.ModifiedOn,
                Groups = Enumerable.Empty<string>(),
                PanelistAttributes = new List<PanelistAttributeDTO>()
            };

            // Without details, Groups stays empty and PanelistAttributes stays an empty list,
            // never null.
            if (includesDetails)
            {
                dto.Groups = panelist.Groups.Select(g => g.Name).ToArray();
                foreach (var attribute in panelist.PanelistAttributes)
                {
                    dto.PanelistAttributes.Add(new PanelistAttributeDTO
                    {
                        PanelistId = panelist.Id,
                        AttributeDefinitionId = attribute.AttributeDefinitionId,
                        Name = attribute.AttributeDefinition.Name,
                        Value = attribute.Value,
                        ImportValue = attribute.ImportValue,
                        LastModification = attribute.ModifiedOn,
                        IsAnonymizable = attribute.AttributeDefinition.IsAnonymizable,
                        AttributeDefinition = new PanelistAttributeDTO
                        {
                            AttributeDefinitionId = attribute.AttributeDefinitionId,
                            Name = attribute.AttributeDefinition.Name,
                            IsAnonymizable = attribute.AttributeDefinition.IsAnonymizable
                        }
                    });
                }
            }
            return dto;
        }

        private static PanelistDTO ReadPanelist(IDataRecord record)
        {
            // Columns are read by name from the filter query's rows. The "as" casts give null for
            // DBNull, Convert.ToByte takes any integer column type, and a null CreatedOn would
            // throw. Points and the password fields are not read and keep their defaults.
            return new PanelistDTO
            {
                Id = (int)record["Id"],
                PanelId = (int)record["PanelId"],
                UserName = record["UserName"] as string,
                FirstName = record["FirstName"] as string,
                LastName = record["LastName"] as string,
                Email = record["Email"] as string,
                Phone = record["Phone"] as string,
                Status = (PanelistStatus)Convert.ToByte(record["Status"]),
                Gender = (Gender)Convert.ToByte(record["Gender"]),
                DateOfBirth = record["DateOfBirth"] as DateTime?,
                Language = record["Language"] as string,
                TimeZone = record["TimeZone"] as string,
                CreatedOn = (DateTime)record["CreatedOn"],
                ConfirmedOn = record["ConfirmedOn"] as DateTime?,
                LastModification = record["LastModification"] as DateTime?,
                Groups = Enumerable.Empty<string>(),
                PanelistAttributes = new List<PanelistAttributeDTO>()
            };
        }

        #endregion
    }
}
