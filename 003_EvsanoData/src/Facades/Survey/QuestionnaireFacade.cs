/*
 * Reads questionnaire metadata for the survey and version held by the base facade, mostly through
 * LINQ queries on the SAT unit of work. GetQuestionsData fills a DataTable from a stored
 * procedure. For multi-variable questions it then adds a label and column/row positions to each
 * row, looked up in the client reporting entities by GetVariableAdditionalLabel. Those lookups are
 * kept in a static MemoryCache shared by every instance. Personal-information variable names are
 * gathered from survey options, from variables of certain question types and from panel fields.
 * Question types are loaded once per instance into a dictionary.
 */
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.Framework.Configuration;
using Evsano.Model.ReportingClient;
using Evsano.Resources;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;

namespace Evsano.Data.Facades.Survey
{
    public class QuestionnaireFacade : VersionableSurveyDataContextFacade
    {
        /// <summary>
        /// Static, so every instance shares it. Keys include the questionnaire's last modification
        /// date, so an edit produces new keys instead of invalidating old entries, and old entries
        /// expire on their own.
        /// </summary>
        private static ObjectCache reportingLabelCache = new MemoryCache("QuestionnaireFacadeLabelCache");

        /// <summary>
        /// Any variable whose question type id is in this list is treated as personal information
        /// by GetPersonalVariables; type 24 is checked separately there.
        /// </summary>
        private static readonly int[] piiQuestionTypesId = new int[]
        {
            20,
            31
        };

        /// <summary>
        /// Filled on the first GetQuestionType call and not refreshed for the life of this
        /// instance.
        /// </summary>
        private Dictionary<int, IQuestionType> cachedQuestionTypes;

        private Evsano.API.SAT.IUnitOfWork UnitOfWork { get; set; }

        public QuestionnaireFacade(DataContext context, Evsano.API.SAT.IUnitOfWork unitOfWork) : base(context)
        {
            this.UnitOfWork = unitOfWork;
        }

        public string GetName()
        {
            // SingleOrDefault returns null when no version row has this id and throws if more than
            // one row matches.
            return (from q in UnitOfWork.QuestionnaireVersions.GetQueryable()
                    where q.Id == this.SurveyId
                    select q.Questionnaire.Name).SingleOrDefault();
        }

        public string GetDefaultLanguage(string userLanguage = null)
        {
            // Falls back to userLanguage when there is no row or DefaultLanguage is null; if both
            // are null the result is null.
            return (from q in UnitOfWork.QuestionnaireVersions.GetQueryable()
                    where q.Id == this.SurveyId
                    select q.SurveyOption.DefaultLanguage).SingleOrDefault() ?? userLanguage;
        }

        public List<string> GetPersonalVariables()
        {
            // Matches both SurveyId and Version, so a version that does not exist yields an empty
            // list.
            var qver = UnitOfWork.QuestionnaireVersions.FindWhere(q => q.Id == SurveyId && q.Version == Version)
                .FirstOrDefault();
            if (qver == null)
            {
                return new List<string>();
            }

            var option = qver.SurveyOption;
            var pii = option.GetPersonalInformationVariables();
            // && binds tighter than ||, so the IpAddressVariableName comparison, which ignores
            // case, applies only to type 24. GetVariables returns an array, so this filter runs in
            // memory.
            var piiQuestionTypes = GetVariables().Where(variable => piiQuestionTypesId.Contains(variable.Question.Type.Id) || variable.Question.Type.Id == 24 &&
                variable.Name.Equals(variable.Question.GetSetting<string>("IpAddressVariableName"), StringComparison.InvariantCultureIgnoreCase)).Select(variable => variable.Name);
            if (option.AutoSynchronizePanelData)
            {
                piiQuestionTypes = piiQuestionTypes.Union(new string[] { "FIRSTNAME", "LASTNAME", "EMAIL", "PHONE" });
            }

            // Union drops duplicates with case-sensitive string equality, keeping option names
            // first: {"EMAIL"} united with {"IP","EMAIL"} gives {"EMAIL","IP"}.
            return pii.Union(piiQuestionTypes).ToList();
        }

        public AutoSyncPanelDataDTO GetAutoSyncPanelData()
        {
            // Takes the version with the latest PublishedDate; the result is null when no version
            // row matches.
            var autoSyncPanelData = UnitOfWork.QuestionnaireVersions.GetQueryable()
                .Where(q => q.Id == SurveyId)
                .OrderByDescending(q => q.PublishedDate)
                .Select(q => new AutoSyncPanelDataDTO
                {
                    IsEnabled = q.SurveyOption.AutoSynchronizePanelData,
                    Filter = q.SurveyOption.AutoSynchronizePanelDataExclusionFilter
                })
                .FirstOrDefault();

            return autoSyncPanelData; 
        }

        public bool IsPublished()
        {
            // A questionnaire with a single version row counts as unpublished.
            return UnitOfWork.Questionnaires.GetQueryable().Any(q => q.Id == SurveyId && q.Versions.Count() > 1);
        }

        public IEnumerable<IVariable> GetVariables()
        {
            // ToArray runs the query immediately, so callers can enumerate the result repeatedly
            // without querying again.
            return UnitOfWork.Variables.FindWhere(v => v.Question.Block.QuestionnaireId == SurveyId).ToArray();
        }

        public IVariable GetVariableById(int variableId)
        {
            // Not limited to SurveyId, so it finds a variable by id in any questionnaire.
            return UnitOfWork.Variables.FindWhere(v => v.Id == variableId).FirstOrDefault();
        }

        public IVariable GetVariableByName(string variableName)
        {
            return UnitOfWork.Variables
                .FindWhere(v => v.Question.Block.QuestionnaireId == SurveyId && v.Name == variableName)
                .FirstOrDefault();
        }

        public int GetVariableIdByName(string variableName)
        {
            // Returns 0 when nothing matches, the default of int.
            return UnitOfWork.Variables.FindWhere(v => v.Question.Block.QuestionnaireId == SurveyId && v.Name == variableName)
                .Select(v => v.Id).FirstOrDefault();
        }

        public int? GetBlockIdByName(string blockName)
        {
            // Id is selected as int, so no match yields 0 rather than null. This lookup has no
            // SurveyId condition.
            return UnitOfWork.Blocks.OfType<Block>()
                .Where(b => b.Name == blockName)
                .Select(b => b.Id)
                .FirstOrDefault();
        }

        public int? GetQuestionIdByName(string questionName)
        {
            // As with blocks, a missing question yields 0, not null.
            return UnitOfWork.BlockItems.OfType<Question>()
                .Where(q => q.Block.QuestionnaireId == SurveyId && q.Name == questionName)
                .Select(q => q.Id)
                .FirstOrDefault();
        }

        public DataTable GetQuestionsData(string language, bool getMultiVariableLabels = true, IEnumerable<string> variableNames = null)
        {
            Logger.Trace("GetQuestionsData");
            try
            {
                var results = new DataTable();
                // Opens a new connection to the client's SAT database for each call and disposes
                // it before the label pass.
                using (var connection = DataContext.Config.CreateNewConnection(AcuityDbTypes.SAT, ClientId))
                {
                    connection.Open();
                    using (var command = new SqlCommand("VX_sp_GetVariablesData", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The timeout comes from configuration, defaulting to 900 seconds.
                        command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        command.Parameters.Add(new SqlParameter("@iQuestionnaireId", SurveyId));
                        command.Parameters.Add(new SqlParameter("@nvcLanguage", language));
                        // Names are sent as one comma-joined string; a null variableNames is
                        // joined like an empty sequence.
                        command.Parameters.Add(new SqlParameter("@csvVariableNames", String.Join(",", variableNames ?? Enumerable.Empty<string>())));
                        var adapter = new SqlDataAdapter(command);
                        adapter.Fill(results);
                    }
                }

                if (getMultiVariableLabels)
                {
                    // Reporting entities are fetched once and reused for every row's label lookup.
                    var entities = DataContext.Config.GetClientReportingEntities(ClientId, 0);

                    foreach (var row in results.Rows.Cast<DataRow>())
                    {
                        var isSingleVariable = Convert.ToBoolean(row["IsSingleVariable"]);
                        var questionTypeName = row["QuestionTypeName"].ToString();
                        var additionalLabel = string.Empty;
                        var colPos = 0;
                        var rowPos = 0;
                        // Only multi-variable rows outside these two question types are enriched;
                        // other rows keep the values the procedure returned.
                        if (!isSingleVariable && questionTypeName != "CustomQuestion" && questionTypeName != "RespondentMetaData")
                        {
                            additionalLabel = GetVariableAdditionalLabel(entities, (int)row["QuestionId"], language, row["Name"].ToString(), questionTypeName, out colPos, out rowPos);
                            row["AdditionalLabel"] = additionalLabel;
                            row["ColPos"] = colPos;
                            row["RowPos"] = rowPos;
                        }
                    }
                }
                // Sorts by block, question position, then the ColPos/RowPos set above, so
                // variables of one question follow grid order. ToTable copies the rows in view
                // order into a new table.
                DataView dv = new DataView(results, string.Empty, $"BlockPosition ASC, Position ASC, ColPos ASC, RowPos ASC", DataViewRowState.CurrentRows);
                DataTable dt = dv.ToTable();
                return dt;
            }
            catch (Exception exception)
            {
                Logger.Warning(exception.ToString());
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        /// <summary>
        /// Holds one cached lookup result: the label and the two grid positions.
        /// </summary>
        private class LabelCacheItem
        {
            public int colPos;
            public int rowPos;
            public string label;
        }

        private string GetVariableAdditionalLabel(Evsano.Model.ReportingClient.IUnitOfWork entities, int questionId, string language, string variableName, string questionTypeName, out int colPos, out int rowPos)
        {
            // Each call queries the questionnaire's LastModificationDate to build the key, so it
            // runs once per enriched row. .Value throws if that date is null.
            var cacheKey = $"client{ClientId}_quest{SurveyId}_var{variableName}_lang{language}_lastmodif{this.UnitOfWork.Questionnaires.FindWhere(q => q.Id == this.SurveyId).FirstOrDefault().LastModificationDate.Value.ToString("yyyyMMddHHmmssFFF")}";
            var cacheItem = (LabelCacheItem)reportingLabelCache.Get(cacheKey);
            if (cacheItem == null)
            {
                // A report variable is matched by its question's SourceKey equalling the SAT
                // question id and by name.
                var variable = entities.ReportVariables
                    .Where(v => v.Question.SourceKey == questionId && v.Name == variableName)
                    .FirstOrDefault();
                var label = string.Empty;
                colPos = 0;
                rowPos = 0;

                if (variable != null)
                {
                    if (variable.Column != null)
                        colPos = variable.Column.Position;
                    if (variable.Row != null)
                        rowPos = variable.Row.Position;

                    // The label comes from the text in the requested language and stays empty when
                    // there is none.
                    var reportVariableText = variable.VariableTexts.Where(vt => vt.Language == language).FirstOrDefault();
                    if (reportVariableText != null)
                    {
                        label = reportVariableText.Text;
                    }

                    cacheItem = new LabelCacheItem { colPos = colPos, rowPos = rowPos, label = label };
                }
                else
                    cacheItem = new LabelCacheItem { colPos = colPos, rowPos = rowPos, label = string.Empty };

                //There are so many variables that the memory becomes broken quick if we put them in the cache for long time (cache it only for 30 min)
                var cachePolicy = new CacheItemPolicy() { SlidingExpiration = new TimeSpan(0, 30, 0) };
                // If another caller added the key first, the existing entry is kept, but this call
                // still returns its own cacheItem.
                reportingLabelCache.AddOrGetExisting(cacheKey, cacheItem, cachePolicy);
            }
            else
            {
                // On a cache hit the out parameters come from the cached item.
                colPos = cacheItem.colPos;
                rowPos = cacheItem.rowPos;
            }
            return cacheItem.label;
        }

        public string GetPanelistAutoSyncExclusionExpression()
        {
            // Picks the highest Version regardless of publication, unlike GetAutoSyncPanelData,
            // which orders by PublishedDate.
            return UnitOfWork.QuestionnaireVersions.GetQueryable()
                .Where(q => q.Id == SurveyId)
                .OrderByDescending(q => q.Version)
                .Select(q => q.SurveyOption.AutoSynchronizePanelDataExclusionFilter)
                .FirstOrDefault();
        }

        public int GetPublishedVersion()
        {
            // Returns the highest version that has a PublishedDate, or 0 when none does.
            return UnitOfWork.QuestionnaireVersions.GetQueryable()
                .Where(q => q.Id == SurveyId)
                .Where(q => q.PublishedDate.HasValue)
                .OrderByDescending(q => q.Version)
                .Select(q => q.Version)
                .FirstOrDefault();
        }

        public OfflineSurveySettingsDTO GetOfflineSettings(int version)
        {
            // Returns null when no options exist for that version.
            return UnitOfWork.SurveyOptions.GetQueryable()
                .Where(option => option.Questionnaire.Id == this.SurveyId && option.Version == version)
                .Select(option => new OfflineSurveySettingsDTO { AllowCaseCreation = option.AllowCaseCreationOnMobileDevices })
                .FirstOrDefault();
        }

        public void UpdateOfflineSettings(OfflineSurveySettingsDTO surveySettings)
        {
            // Only the version 0 options are changed; the caller must ensure they exist, since the
            // result is used without a null check.
            var draftSurveyOptions = UnitOfWork.SurveyOptions.GetQueryable()
                .Where(option => option.Questionnaire.Id == this.SurveyId && option.Version == 0)
                .FirstOrDefault();

            draftSurveyOptions.AllowCaseCreationOnMobileDevices = surveySettings.AllowCaseCreation;
            // The change is saved immediately through the shared unit of work.
            UnitOfWork.SaveChanges();
        }

        public IEnumerable<ChoiceLabelsDTO> GetVariableChoicesLabels(string variableName)
        {
            // Choices are joined to the variable through the shared ChoiceListId, and each code
            // carries its texts in every language.
            return (from c in UnitOfWork.Choices.GetQueryable()
                    join v in UnitOfWork.Variables.GetQueryable()
                    on c.ChoiceListId equals v.ChoiceListId
                    where v.Question.Block.QuestionnaireId == SurveyId && v.Name == variableName
                    select new ChoiceLabelsDTO
                    {
                        Code = c.Value,
                        Labels = c.Texts.Select(text => new LabelDTO
                        {
                            Language = text.Language,
                            Text = text.Text
                        })
                    }).ToArray();
        }

        public Evsano.API.Entities.ISurveyOptions GetSurveyOptions()
        {
            // Returns the options of this facade's current Version, or null.
            return UnitOfWork.SurveyOptions.GetQueryable().Where(so => so.Questionnaire.Id == SurveyId && so.Version == Version).FirstOrDefault();
        }

        public HashSet<string> GetPIIVariables()
        {
            // Rebuilt on every call, so each call repeats the queries of GetPersonalVariables.
            return GetPersonalVariables().ToHashSet();
        }

        public bool IsPIIVariable(string variableName)
        {
            // Uses the default, case-sensitive comparer of the HashSet.
            return GetPIIVariables().Contains(variableName);
        }

        public IQuestionType GetQuestionType(int questionType)
        {
            if (cachedQuestionTypes == null)
            {
                // Loads every question type in one query, keyed by Id.
                cachedQuestionTypes = UnitOfWork.QuestionTypes.FindAll().ToDictionary(q => q.Id);
            }
            // The indexer throws KeyNotFoundException for an id that is not loaded.
            return cachedQuestionTypes[questionType];
        }
    }
}
