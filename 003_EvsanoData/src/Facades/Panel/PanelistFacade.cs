/*
 * Reads and updates a panelist's data across several databases: the panel store reached through
 * the unit of work, the client panel database, each survey's project database and the
 * questionnaire database. The survey listing first joins the panelist's sampled surveys to client
 * survey records and then drops any survey with no respondent row for the panelist in its project
 * database. It then adds points, version, custom properties and localized titles, and applies the
 * caller's filter. Other methods build survey access URLs, read answers grouped by variable,
 * record survey activity and rewards, and copy respondent fields and answers back onto panelist
 * properties and attributes.
 */
using SurveyState = Evsano.API.Enums.SurveyStatus;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.API.SurveyEngine;
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.Data.DataGrid;
using Evsano.Data.DTO;
using Evsano.Data.Helpers;
using Evsano.Data.Panel;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.Panel;
using Evsano.Resources;
using Evsano.Utilities;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SurveyData;
using Torrira.Diagnostic;
using Panel = Evsano.Model.Panel.Panel;
using Panelist = Evsano.Model.Panel.Panelist;
using Evsano.API.Panel;
using PanelistSurveyDTO = Evsano.API.Panel.PanelistSurveyDTO;

namespace Evsano.Data.Facades.Panel
{
    using Respondent = Evsano.Data.SurveyDataModel.Respondent;
	/// <summary>
	/// Panelist facade class.
	/// </summary>
	public class PanelistFacade : DataContextFacade
    {
        /// <summary>
        /// Keeps the factory rather than a unit of work, so the panel unit of work is only fetched
        /// when a method needs it.
        /// </summary>
        public PanelistFacade(DataContext context, OnDemandUnitOfWorkFactory<Evsano.Model.Panel.IUnitOfWork> factory) : base(context)
        {
            this.factory = factory;
        }
        OnDemandUnitOfWorkFactory<Evsano.Model.Panel.IUnitOfWork> factory;
        /// <summary>
        /// Every use of UnitOfWork in this class goes through factory.GetUoW().
        /// </summary>
        private Evsano.Model.Panel.IUnitOfWork UnitOfWork => factory.GetUoW();

        #region Panelist Surveys

        /// <summary>
        /// Gets the panelist surveys.
        /// </summary>
        /// <param name="panelistId">The panelist id.</param>
        /// <param name="tableParams">The table params.</param>
        /// <returns></returns>
        public virtual DataTableResultDTO GetPanelistSurveys(int panelistId, DataTableParamsDTO tableParams)
        {
            DataTableResultDTO dataTableResult = new DataTableResultDTO
            {
                Echo = tableParams.Echo
            };
            // The client model is passed to the data table helper together with the command.
            var clientModel = EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection clientDbConnection = new(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
            {
                using (SqlCommand cmd = new("VX_sp_GetPanelistSurveys", clientDbConnection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("panelistId", panelistId);
                    cmd.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    cmd.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    cmd.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());
                    clientDbConnection.Open();

                    // Replaces the result object created above with the one the helper builds from
                    // the procedure's rows.
                    dataTableResult = DataTableHelper.ExecuteSQLQuery<API.Panel.PanelSurveyDTO>(clientModel,cmd, tableParams);
                }
            }

            return dataTableResult;
        }

        /// <summary>
        /// Gets the panelist surveys.
        /// </summary>
        /// <param name="panelistId">The panelist id.</param>
        /// <returns></returns>
        public virtual IEnumerable<PanelistSurveyDTO> GetPanelistSurveyInfo(int panelistId, PanelistSurveyFilterDTO surveyFilter)
        {
            Panelist panelist = UnitOfWork.Panelists.Where(p => p.Id == panelistId).Include("ActivityHistories").FirstOrDefault();

            if (panelist == null)
                throw new ItemNotFoundException(panelistId, "Panelist");

            IList<PanelistSurveyDTO> surveys = new List<PanelistSurveyDTO>();

            Evsano.Model.Client.IUnitOfWork clientUnitOfWork = DataContext.Config.GetClientEntities(ClientId);
            Evsano.API.SAT.IUnitOfWork satUnitOfWork = DataContext.Config.GetQuestionnaireDataEntities(ClientId);
            surveyFilter ??= new PanelistSurveyFilterDTO();

            // The status byte is computed once, so the query compares against a constant.
            var activeSurvey = (byte)SurveyState.Active;

            // Survey ids are de-duplicated and materialized first, so the join runs in memory
            // against the client's Surveys set. Because && binds tighter than ||, the status test
            // reads (NeedActive and active) or (NeedInactive and not active). For example, with
            // both flags set, every survey passes.
            surveys = panelist.Samples.Select(o => o.SurveyId).Distinct().ToArray()
                .Join(clientUnitOfWork.Surveys, panelistSurveyId => panelistSurveyId, survey => survey.Id, (panelistSurveyId, survey) => new { panelistSurveyId, survey })
                .Where(a => !surveyFilter.HasFilter || (surveyFilter.NeedActive && a.survey.Status == activeSurvey || surveyFilter.NeedInactive && a.survey.Status != activeSurvey))
                .Select(a => new PanelistSurveyDTO()
                {
                    PanelistId = panelistId,
                    SurveyId = a.survey.Id,
                    Name = a.survey.Name,
                    Description = a.survey.Description,
                    Active = a.survey.Status == (byte)SurveyState.Active,
                    LastModification = a.survey.LastModificationDate
                }).ToList();

            // Filter surveys based on questionnaire data
            using (var surveyList = surveys.ToList().GetEnumerator())
            {
                // Enumerates a copy of the list, so removing a survey from the list inside the
                // loop does not disturb the enumeration.
                while (surveyList.MoveNext())
                {
                    var survey = surveyList.Current;
                    try
                    {
                        // Each survey has its own project database, so a connection is opened per
                        // survey.
                        using (var clientDbConnection = DataContext.Config.GetProjectDatabaseConnection(ClientId, survey.SurveyId))
                        {
                            using (var cmd = new SqlCommand("SELECT resactive, reslastcalldate, resdisposition  FROM respondent WITH(NOLOCK) WHERE panelistid=@panelistid", clientDbConnection))
                            {
                                // CommandTimeout is in seconds; it defaults to 900 when the
                                // setting is absent.
                                cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                                cmd.CommandType = CommandType.Text;
                                cmd.Parameters.AddWithValue("@panelistid", survey.PanelistId);

                                clientDbConnection.Open();

                                using (var reader = cmd.ExecuteReader())
                                {
                                    // Only the first respondent row found for the panelist is
                                    // read.
                                    if (reader.Read())
                                    {
                                        survey.RespondentIsActive = !reader.IsDBNull(0) && reader.GetBoolean(0);
                                        survey.LastAccess = !reader.IsDBNull(1) ? reader.GetDateTime(1) : null;
                                        // A null disposition column becomes code 0 here rather
                                        // than a null code.
                                        survey.LastDispositionCode = (DispositionCode?)(!reader.IsDBNull(2) ? reader.GetByte(2) : 0);
                                    }
                                    else
                                    {
                                        // No respondent data found so no survey data.
                                        surveys.Remove(survey);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading the project database removes the survey and is
                        // logged, so one unreachable survey does not fail the whole listing.
                        surveys.Remove(survey);
                        Logger.Error(ex, "Unable to get panelist {0} last disposition for survey {1}", survey.PanelistId, survey.SurveyId);
                    }
                }
            }

            foreach (var survey in surveys.ToList())
            {
                //Use the latest survey version to calculate its points
                var surveyOptions = satUnitOfWork.SurveyOptions.GetQueryable().Where(so => so.Id == survey.SurveyId).OrderByDescending(so => so.Version).Select(so => so.Points).FirstOrDefault();
                survey.Points = surveyOptions ?? 0;

                //Use the latest survey version to calculate
                survey.Version = satUnitOfWork.Questionnaires.GetQueryable().SelectMany(qv => qv.Versions, (qv, v) => new { qv, v }).Where(a => a.qv.Id == survey.SurveyId).Select(a => a.v).Max(v => v.Version);

                //retrieve custom properties
                var properties = from def in clientUnitOfWork.SurveyCustomPropertyDefinitions
                                 join surveyProperty in clientUnitOfWork.SurveyCustomProperties on new { DId = def.Id, SId = survey.SurveyId } equals new { DId = surveyProperty.SurveyCustomPropertyDefinitionId, SId = surveyProperty.SurveyId } into sp
                                 from x in sp.DefaultIfEmpty()
                                 select new SurveyPropertyDTO { Name = def.Name, Value = x.Value ?? def.DefaultValue };
                survey.CustomProperties = properties.ToArray();

                // Name and value must both match, ignoring case. With MatchAllProperties, the loop
                // stops at the first property that misses, so found stays false. Otherwise it
                // stops at the first hit. A survey left with found false is removed.
                if (surveyFilter.HasProperties)
                {
                    bool found = false;
                    foreach (var prop in surveyFilter.Properties)
                    {
                        found = survey.CustomProperties.Any(x => x.Name.Equals(prop.Key, StringComparison.OrdinalIgnoreCase) && x.Value.Equals(prop.Value, StringComparison.OrdinalIgnoreCase));
                        if (!found && surveyFilter.MatchAllProperties)
                            break;
                        if (found && !surveyFilter.MatchAllProperties)
                            break;
                    }

                    if (!found)
                        surveys.Remove(survey);
                }
            }

            // Date bounds are inclusive. When either bound is set, surveys with no last access
            // date are excluded. When a disposition list is given, surveys without a disposition
            // code are excluded.
            if (surveyFilter.HasFilter)
            {
                surveys = surveys
                    .Where(x => (!surveyFilter.HasMinAccessDate || (x.LastAccess.HasValue && surveyFilter.MinAccessDate <= x.LastAccess.Value))
                                && (!surveyFilter.HasMaxAccessDate || ((x.LastAccess.HasValue && x.LastAccess.Value <= surveyFilter.MaxAccessDate)))
                                && (!surveyFilter.RespondentIsActive.HasValue || x.RespondentIsActive == surveyFilter.RespondentIsActive.Value)
                                && (!surveyFilter.HasDispositions || (x.LastDispositionCode.HasValue && surveyFilter.Dispositions.Contains(x.LastDispositionCode.Value)))).ToList();
            }

            // Titles are filled in last, so only the surviving surveys are looked up.
            GetPanelistSurveyTitles(ref surveys, panelist.Language);
            return surveys.AsEnumerable();
        }

        /// <summary>
        /// Builds an encrypted token from the respondent's PIN and id, then the survey URL. Throws
        /// ItemNotFoundException when the panelist has no respondent in that survey.
        /// </summary>
        public virtual string GetPanelistSurveyAccess(int surveyId, int panelistId)
        {
            var respondent = GetRespontent(panelistId, surveyId);
            if (respondent == null)
                throw new ItemNotFoundException(panelistId, "Panelist");

            var encryptedToken = Encrypter.GetEncryptedSurveyToken(ClientId, surveyId, 0, respondent.PIN, 0, respondent.Id, "");

            return SurveysHelper.GetSurveyURL(DataContext.Current.Survey.GetSurvey(surveyId).UseS2, surveyId, ClientId, encryptedToken, true);
        }

        public virtual IEnumerable<Answer> GetPanelistAnswers(int panelistId, int surveyId, string variableName)
        {
            return GetPanelistAnswersQuery(panelistId, surveyId, variableName).ToArray();
        }

        /// <summary>
        /// Pages over variables, not responses. Ordering by VariableId before Skip and Take keeps
        /// pages stable. For example, a start of 20 and a length of 10 returns the 21st to 30th
        /// variables.
        /// </summary>
        public virtual IEnumerable<Answer> GetPanelistAnswers(int panelistId, int surveyId, string variableName, int pageStart, int pageLength)
        {
            return GetPanelistAnswersQuery(panelistId, surveyId, variableName).OrderBy(answer => answer.VariableId).Skip(pageStart).Take(pageLength).ToArray();
        }

        /// <summary>
        /// Returns an unexecuted query; it runs only when a caller such as ToArray enumerates it.
        /// </summary>
        private IQueryable<Answer> GetPanelistAnswersQuery(int panelistId, int surveyId, string variableName)
        {
            var surveyDataUnitOfWork = DataContext.Config.GetSurveyDataEntities(ClientId, surveyId);
            var responseRepository = surveyDataUnitOfWork.Responses;
            var respondentRepository = surveyDataUnitOfWork.Respondents;

            // Joins responses to respondents so that only responses belonging to this panelist's
            // respondents remain.
            var answers = responseRepository
                .Join(respondentRepository, response => response.RespondentId, respondent => respondent.Id, (response, respondent) => new { response, respondent })
                .Where(h => h.respondent.PanelistId == panelistId).Select(h => h.response);

            if (!string.IsNullOrEmpty(variableName))
            {
                answers.Where(response => response.VariableName.Equals(variableName, StringComparison.CurrentCultureIgnoreCase));
            }

            // Produces one Answer per variable id and name. Its matrices are ordered by matrix
            // index, and each matrix's mentions by mention index, carrying the content and the
            // open-end flag.
            return answers
                .GroupBy(response => new { Id = response.VariableId, Name = response.VariableName })
                .Select(variableResponse => new Answer
                {
                    VariableId = variableResponse.Key.Id,
                    VariableName = variableResponse.Key.Name,
                    Matrices = variableResponse.GroupBy(matrixGrouping => matrixGrouping.Matrix)
                        .OrderBy(matrixGroup => matrixGroup.Key)
                        .Select(matrixGroup => new Answer.Matrix
                        {
                            Index = matrixGroup.Key,
                            Mentions = matrixGroup.OrderBy(mention => mention.Mention).Select(mention => new Answer.Matrix.Mention
                            {
                                Index = mention.Mention,
                                Value = mention.Content,
                                OpenEnd = mention.Opened
                            })
                        })
                });
        }

        /// <summary>
        /// Returns the first respondent in the survey's data database linked to the panelist, or
        /// null when there is none.
        /// </summary>
        public Respondent GetRespontent(int panelistId, int surveyId)
        {
            var surveyDataUnitOfWork = DataContext.Config.GetSurveyDataEntities(ClientId, surveyId);
            var respondent = surveyDataUnitOfWork.Respondents.FirstOrDefault(r => r.PanelistId == panelistId);
            return respondent;
        }

        #endregion

        /// <summary>
        /// The helper is given the panel unit of work, so it shares this facade's data access.
        /// </summary>
        public PanelistLogsHelper InitializePanelistLogHelper(int clientId, INormalExpressionEvaluator expressionEvaluator, int count)
        {
            return new PanelistLogsHelper(clientId, UnitOfWork, expressionEvaluator, count);
        }

        /// <summary>
        /// Finds the panelist linked to the survey and respondent pair through PanelistRespondents,
        /// loading its attributes. Returns null when no link exists.
        /// </summary>
        public PanelistSyncDTO GetPanelistForSurvey(int surveyId, int respondentId)
        {
            Panelist panelist = UnitOfWork.Panelists.Join(UnitOfWork.PanelistRespondents, panelist => panelist.Id, resp => resp.PanelistId, (panelist, resp) => new { panelist, resp }).Where(h => h.resp.SurveyId == surveyId && h.resp.RespondentId == respondentId).Select(h => h.panelist).Include("PanelistAttributes").FirstOrDefault();
            if (panelist != null)
                return new PanelistSyncDTO
                {
                    Panelist = panelist,
                    PanelId = panelist.Panel.Id
                };

            return null;
        }

        #region Helper Methods

        /// <summary>
        /// Get DTO for panelist surveys
        /// </summary>
        /// <param name="surveys"></param>
        /// <param name="panelistLanguage"></param>
        private void GetPanelistSurveyTitles(ref IList<PanelistSurveyDTO> surveys, string panelistLanguage)
        {
            // if we have surveys to retrieve names for
            if (surveys.Count() > 0)
            {
                // pre-load the list of survey themes
                List<NameValueLabelDTO<int>> surveyTitles = new List<NameValueLabelDTO<int>>();
                // build a comma seperated list of surveys for the stored procedure
                string surveysCommaSeperated = String.Join(", ", surveys.Select(x => x.SurveyId));
                // load the surveys from the database
                using (var connection = DataContext.Config.CreateNewConnection(AcuityDbTypes.SAT, ClientId))
                {
                    using (var cmd = new SqlCommand("VX_sp_GetThemeTextForSurveys", connection))
                    {
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@item", ThemeDefaultTextItem.QuestionnaireTitle);
                        cmd.Parameters.AddWithValue("@nvcSurveys", surveysCommaSeperated);
                        connection.Open();
                        using (var reader = cmd.ExecuteReader())
                        {
                            // Column ordinals are resolved once before the read loop.
                            int surveyIdOrdinal = reader.GetOrdinal("QuestionnaireId");
                            int languageOrdinal = reader.GetOrdinal("Language");
                            int textOrdinal = reader.GetOrdinal("Text");

                            while (reader.Read())
                            {
                                int questionnaireId = reader.GetInt32(surveyIdOrdinal);
                                string language = reader.GetString(languageOrdinal);
                                string text = reader.GetString(textOrdinal);
                                // Each title row keeps the questionnaire id as Value, the language
                                // as Name and the text as Label.
                                surveyTitles.Add(new NameValueLabelDTO<int>() { Value = questionnaireId, Name = language, Label = text });
                            }
                        }
                    }

                }

                // Default value
                if (String.IsNullOrEmpty(panelistLanguage))
                    panelistLanguage = "en";

                // For each survey we want to include
                foreach (PanelistSurveyDTO survey in surveys)
                {
                    // update the name of the survey based on the list we have loaded if we didnt find a title in their respondent language we then get just the value of questionnaireId
                    var title = surveyTitles.FirstOrDefault(x => x.Value == survey.SurveyId && x.Name == panelistLanguage) ?? surveyTitles.FirstOrDefault(x => x.Value == survey.SurveyId);
                    // When no title row exists for the survey, the survey's Name is used instead.
                    survey.Title = title != null ? title.Label : survey.Name;
                }
            }
        }



        /// <summary>
        /// With includesDetails, groups, activity history, attributes and versions are loaded too.
        /// When raiseException is false, a missing panelist returns null instead of throwing.
        /// </summary>
        public virtual Panelist GetPanelist(int panelistId, bool includesDetails = true, bool raiseException = true)
        {
            var source = UnitOfWork.Panelists.Where(p => p.Id == panelistId);
            if (includesDetails)
                source = source.Include("Groups").Include("ActivityHistories").Include("PanelistAttributes").Include("Versions");

            var panelist = source.FirstOrDefault();
            if (panelist == null && raiseException)
                throw new ItemNotFoundException(panelistId, "Panelist");

            return panelist;
        }

        #endregion

        /// <summary>
        /// Runs the stored procedure that deletes panelist respondent links for a survey, with the
        /// long-operation timeout.
        /// </summary>
        public virtual void DeletePanelistRespondents(int surveyId)
        {
            using (SqlConnection clientDbConnection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
            {
                using (SqlCommand cmd = new SqlCommand("A4S_sp_DeletePanelistRespondents", clientDbConnection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    cmd.Parameters.AddWithValue("surveyId", surveyId);

                    clientDbConnection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns true only when a link existed and was removed and saved; returns false when
        /// there was no link.
        /// </summary>
        public virtual bool DeletePanelistRespondent(int surveyId, int respondentId)
        {
            var panelistRespondent = UnitOfWork.PanelistRespondents.Where(p => p.SurveyId == surveyId && p.RespondentId == respondentId).FirstOrDefault();
            if (panelistRespondent != null)
            {
                UnitOfWork.PanelistRespondents.Remove(panelistRespondent);
                UnitOfWork.SaveChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the panelist does not exist.
        /// </summary>
        public void AddPanelistSurveyHistory(int panelistId, int respondentId, int surveyId, DispositionCode code)
        {
            var panelist = UnitOfWork.Panelists.FirstOrDefault(p => p.Id == panelistId);
            if (panelist != null)
            {
                var lastEvent = UnitOfWork.ActivityHistories.OfType<SurveyActivityHistory>().Where(x => x.PanelistId == panelistId && x.RespondentId == respondentId && x.SurveyId == surveyId).OrderByDescending(x => x.Index).FirstOrDefault();
                // Indexes are numbered per panelist, respondent and survey. The first event gets
                // 1, and after an event with index 3 the next gets 4.
                var index = lastEvent == null ? 1 : lastEvent.Index + 1;

                SurveyActivityHistory history = new SurveyActivityHistory()
                {
                    PanelistId = panelistId,
                    RespondentId = respondentId,
                    SurveyId = surveyId,
                    DateTime = DateTime.UtcNow,
                    Index = index,
                    DispositionCode = code
                };
                UnitOfWork.ActivityHistories.Add(history);
                UnitOfWork.SaveChanges();
            }
        }

        public int GetPanelistsCount(int panelId)
        {
            // Without the panel license feature the count is 0, and the database is not queried.
            if (!Context.License.HasFeature(FeatureType.Panel))
                return 0; // no panel license here so we bail out immediately.

            // Counts only active panelists of the panel.
            return UnitOfWork.Panelists.Count((p) => p.Panel.Id == panelId && p.Status == PanelistStatus.Active);
        }

        /// <summary>
        /// Source and operation are sent as bytes, and a null message as an empty string.
        /// </summary>
        public void GivePanelistReward(int panelistId, int userId, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            try
            {
                using (SqlConnection clientDbConnection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_AttributePanelistReward", clientDbConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@panelistId", panelistId);
                        cmd.Parameters.AddWithValue("@source", (byte)source);
                        cmd.Parameters.AddWithValue("@sourceId", sourceId);
                        cmd.Parameters.AddWithValue("@operation", (byte)operation);
                        cmd.Parameters.AddWithValue("@amount", points);
                        cmd.Parameters.AddWithValue("@message", message ?? String.Empty);
                        cmd.Parameters.AddWithValue("@userId", userId);
                        clientDbConnection.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException ex)
            {
                // Any SqlException from the procedure is logged and rethrown as an
                // ApplicationException carrying the insufficient-points message.
                Logger.Info(ex.Message, sourceId);
                // Switch out exception with easier to read exception
                throw new ApplicationException(ErrorMessages.InsufficientPoints);
            }
        }

        public void UpdatePanelistFromRepondentAndAnswers(int panelistId, int userId, SurveyDataModel.Respondent respondent, IEnumerable<Answer> answers, IPanelDataCache panelDataCache)
        {
            // A panelist version is created before any property changes are made.
            PanelQuery.CreatePanelistVersion(new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)), panelistId, PanelistVersionChange.RespondentAttributeUpdated, userId);

            // Only non-empty respondent fields overwrite the panelist's time zone, phone and
            // language.
            if (!string.IsNullOrEmpty(respondent.TimeZone))
            {
                PanelQuery.UpdatePanelistProperty(new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)), panelistId, nameof(Panelist.TimeZone), respondent.TimeZone, userId);
            }
            if (!string.IsNullOrEmpty(respondent.Phone))
            {
                PanelQuery.UpdatePanelistProperty(new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)), panelistId, nameof(Panelist.Phone), respondent.Phone, userId);
            }
            if (!string.IsNullOrEmpty(respondent.LanguageCode))
            {
                PanelQuery.UpdatePanelistProperty(new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)), panelistId, nameof(Panelist.Language), respondent.LanguageCode, userId);
            }

            // Answers are applied last, through the same attribute update path used by other
            // callers.
            UpdatePanelistAttributesFromAnswer(panelistId, userId, answers, panelDataCache);
        }

        public void UpdatePanelistAttributesFromAnswer(int panelistId, int userId, IEnumerable<Answer> answers, IPanelDataCache panelDataCache)
        {
            // The panel id is queried at most once, and only when an answer needs an attribute
            // lookup. It is 0 if the panelist is not found.
            Lazy<int> panelId = new Lazy<int>(() => UnitOfWork.Panelists.Where(panelist => panelist.Id == panelistId).Select(panelist => panelist.Panel.Id).FirstOrDefault());

            foreach (var answer in answers)
            {
                var attributeValue = string.Empty;

                // Only the first mention of the first matrix is used; when either is missing, the
                // value is an empty string.
                var matrix = answer.Matrices.FirstOrDefault();

                if (matrix != null && matrix.Mentions.FirstOrDefault() != null)
                {
                    attributeValue = matrix.Mentions.FirstOrDefault().Value;
                }

                try
                {
                    // Answers whose variable names a public panelist property (ignoring case)
                    // update that property directly instead of an attribute.
                    if (PanelistProperties.PublicForUpdateFromAnswers.Any(property => property.Equals(answer.VariableName, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        PanelQuery.UpdatePanelistProperty(new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)), panelistId, answer.VariableName, attributeValue ?? String.Empty, userId);
                    }
                    else
                    {
                        IPanelistAttributeDefinitionData attDef = null;

                        // Without a cache, the attribute definition is looked up in the panel
                        // database by panel id and name; otherwise it comes from the cache.
                        if (panelDataCache == null)
                        {
                            attDef = UnitOfWork.AttributeDefinitions.Where(def => def.PanelId == panelId.Value && def.Name.Equals(answer.VariableName, StringComparison.InvariantCultureIgnoreCase)).Select(def => new PanelDataCache.PanelistAttributeDefinitionData
                            {
                                Id = def.Id,
                                EnableAutoUpdate = def.EnableAutoUpdate
                            }).FirstOrDefault();
                        }
                        else
                        {
                            panelDataCache.TryGetAttribute(panelId.Value, answer.VariableName, out attDef);
                        }

                        // An attribute is written only when its definition exists and allows
                        // automatic update.
                        if (attDef != null && attDef.EnableAutoUpdate)
                        {
                            PanelQuery.UpdatePanelistAttribute(new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)), panelistId, attDef.Id, attributeValue, userId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one answer is logged and the loop continues with the next
                    // answer.
                    Logger.Error(ex, "Unable to update panelist {0} attribute {1} with answer", panelistId, answer.VariableName);
                }
            }
        }

	}
}
