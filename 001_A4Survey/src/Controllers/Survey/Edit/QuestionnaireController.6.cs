/*
 * Provides the questionnaire editor's data endpoints and the helpers behind them. Most actions
 * open a questionnaire context for the current client, survey and user, and return either a
 * serialized JSON string or a JsonNetActionResult. The value-list endpoints share one path: each
 * fills a single list of QuestionnaireValueItem through GetQuestionnaireData, GetValuesForBlock
 * and GetValuesForQuestion, then serializes the list once at the end. Other helpers compute insert
 * positions by shifting sibling blocks or items down, check the licensed question limit, summarize
 * an action as display text, and decide whether a computed variable can be removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Framework.Configuration;
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Torrira.Business;
using Torrira.Diagnostic;
using Torrira.Notifications.Core;
using Evsano.Model.ClientDatabase;
using Torrira.SAT.BLL;
using Torrira.SAT.DAL.Entities;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using Newtonsoft.Json;
using Evsano.Model.SAT;
using Evsano.Model.SAT.Enums;
using Twilio;

namespace A4Survey.Controllers.Survey.Edit
{
    public partial class QuestionnaireController : Controller
    {
        /// <summary>
        /// Returns one value/label pair per language of the questionnaire version. The value is the
        /// stored language code and the label comes from LanguageHelpers, so the client can show
        /// readable names but submit codes.
        /// </summary>
        public JsonNetActionResult GetQuestionnaireLanguagesForAutoComplete(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                return new JsonNetActionResult(context.QuestionnaireVersion.Languages.Select(l => new Evsano.API.DTO.ValueLabelDTO<string> { Value = l.Language, Label = LanguageHelpers.GetLanguageLabel(l.Language) }));
            }
        }

        /// <summary>
        /// Lists every lookup table known to the data context as a JSON array. The survey id is not
        /// used in the query.
        /// </summary>
        public string GetLookupTables(int surveyId)
        {
            var tables = DataContext.Current.LookupTables.GetLookupTables().ToArray();
            return JsonConvert.SerializeObject(tables);
        }

        /// <summary>
        /// Returns the column names of the lookup table with the given name as a JSON array.
        /// </summary>
        public string GetLookupTableColumns(int surveyId, string tableName)
        {
            var columns = DataContext.Current.LookupTables.GetLookupTableColumns(tableName).ToArray();
            return JsonConvert.SerializeObject(columns);
        }

        /// <summary>
        /// Adds one variable per lookup table column to the question, then renders the columns
        /// editor partial for it. Returns null when either the question or the table is not found,
        /// so the client must handle an empty response.
        /// </summary>
        public JsonNetActionResult GetLookupTableEditor(int surveyId, int questionId, int tableId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var question = context.Questions.GetById(questionId);
                var table = DataContext.Current.LookupTables.GetLookupTable(tableId);

                if (question != null && table != null)
                {
                    var columns = DataContext.Current.LookupTables.GetLookupTableColumns(table.Name);

                    var lang = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                    // These three definition instances are shared by the settings of every
                    // variable created in the loop below.
                    VariableSettingDefinition columnNameDef = new VariableSettingDefinition { Name = "ColumnName" },
                        visibleDef = new VariableSettingDefinition { Name = "Visible" },
                        textDef = new VariableSettingDefinition { Name = "Text" };


                    // For a question named "Q5" and columns "InternalId" and "City", this creates
                    // variables "Q5_InternalId" (hidden) and "Q5_City" (visible), each with Id 0.
                    foreach (var column in columns)
                    {
                        // Looks for a translated header for this column in the survey's default
                        // language only. When there is no match, the raw column name is used as
                        // the text.
                        var translatedColumn = table.LookupTablesTranslatableColumnTexts.FirstOrDefault(c => c.Language == lang && c.ColumnName == column);

                        question.AddVariable(new Variable
                        {
                            Id = 0,
                            Name = question.Name + "_" + column,
                            Settings =
                                new List<VariableSetting>
                                    {
                                        new VariableSetting
                                        {
                                            VariableSettingDefinition =
                                                columnNameDef,
                                            Value = column
                                        },
                                        new VariableSetting
                                        {
                                            VariableSettingDefinition =
                                                visibleDef,
                                            Value = column != "InternalId" ? "true" : "false"
                                        },
                                    },
                            TranslatableVariableSettings =
                                new LocalizableTextCollection<TranslatableVariableSetting>()
                                    {
                                        new TranslatableVariableSetting
                                        {
                                            Language = lang,
                                            Text = translatedColumn != null ? translatedColumn.Text : column,
                                            VariableSettingDefinition = textDef,
                                        }
                                    }
                        });
                    }

                    // The model receives the question that now holds the variables added above,
                    // together with the default language, so the editor lists those columns.
                    return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "ReservedControls/_LookupTableColumnsEditor", new LookupTableColumnsModel(question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage, context, true)));
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the given SQL against the given SQL Server connection string and returns the
        /// resulting DataTable. When the application is configured as SaaS, nothing is executed and
        /// the result wraps a null table.
        /// </summary>
        public JsonNetActionResult TestSQLQuery(string connectionString, string sql)
        {
            DataTable data = null;

            if (!ConfigManager.ApplicationConfig.IsSaaS)
            {
                var action = new ActionExecuteSQLQuery(DataSourceType.SQLServer, connectionString);
                data = action.ExecuteQuery(sql);
            }

            return new JsonNetActionResult(data);
        }

        /// <summary>
        /// Builds a TextHighlighterAdvanceModel for the question only to read its stopwords, and
        /// serializes them to JSON.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public string GetTextHighlightStopwords(int surveyId, int questionId)
        {
            var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = context.Questions.GetById(questionId);
            var advanceModel = new TextHighlighterAdvanceModel(context, question, null, null);
            return JsonConvert.SerializeObject(advanceModel.Stopwords);
        }

        /// <summary>
        /// Returns the choices of the question's first variable as label/value pairs, using the
        /// text in the survey's default language. If that variable has no choice list, it returns
        /// "[]".
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public string GetLatestSavedTextHighlightStatus(int surveyId, int questionId)
        {
            var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = context.Questions.GetById(questionId);
            var choiceList = question.Variables.FirstOrDefault().ChoiceList;
            var result = new List<Evsano.API.DTO.ValueLabelDTO<string>>();
            if (choiceList != null)
            {
                var languge = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                // The text and value arrays are built from the same sequence in the same order, so
                // index i in both refers to the same choice.
                var text = choiceList.Choices.ToList().Select(x => x.GetText(languge)).ToArray();
                var value = choiceList.Choices.ToList().Select(x => x.Value).ToArray();
                for (var i = 0; i < text.Length; i++)
                {
                    var t = new Evsano.API.DTO.ValueLabelDTO<string> { Label = text[i], Value = value[i] };
                    result.Add(t);
                }
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Serializes the values of the given blocks plus the question-type entries, using a
        /// context the caller already holds.
        /// </summary>
        public string GetInitalData(IQuestionnaireContext context, IEnumerable<IBlock> blocks)
        {
            var values = new List<QuestionnaireValueItem>();
            GetQuestionnaireData(context, blocks, values);
            return JsonConvert.SerializeObject(values);
        }

        /// <summary>
        /// Loads the current user's questionnaire editor page configuration for this version. If
        /// none exists yet, it creates one holding a serialized default QuestionnaireEditorResult,
        /// so callers always receive a configuration.
        /// </summary>
        private UserPageConfiguration GetConfiguration(int questionnaireVersionId)
        {
            var configFacade = DataContext.Current.Configuration;
            var config = configFacade.GetUserPageConfiguration(Session.User.Id, questionnaireVersionId, Evsano.Model.ClientDatabase.UserPageConfigurationType.QuestionnaireEditor, null);
            if (config == null)
            {
                config = configFacade.CreateUserPageConfiguration(Evsano.Model.ClientDatabase.UserPageConfigurationType.QuestionnaireEditor,
                    Session.User.Id, questionnaireVersionId, null,
                    TorriraSerializer.Serialize(new Evsano.Model.ClientDatabase.QuestionnaireEditorResult()));
            }
            return config;
        }

        /// <summary>
        /// Builds a JSON object that maps each AnswerRequired value, as an integer string, to its
        /// localized label. The resource key is the enum member name, so a value such as 0 maps to
        /// the text stored under that member's name.
        /// </summary>
        protected string GetJsAnswerRequiredTypes()
        {
            var items = new Dictionary<string, string>();
            foreach (AnswerRequired type in Enum.GetValues(typeof(AnswerRequired)))
            {
                items.Add(((int)type).ToString(), Resources.Types.ResourceManager.GetString(type.ToString()));
            }
            return JsonConvert.SerializeObject(items);
        }

        /// <summary>
        /// Same mapping as GetJsAnswerRequiredTypes, built over GridOpenEndType.
        /// </summary>
        protected string GetJsGridOpenEndTypes()
        {
            var items = new Dictionary<string, string>();
            foreach (GridOpenEndType type in Enum.GetValues(typeof(GridOpenEndType)))
            {
                items.Add(((int)type).ToString(), Resources.Types.ResourceManager.GetString(type.ToString()));
            }
            return JsonConvert.SerializeObject(items);
        }

        /// <summary>
        /// Same mapping built over RowType. RowType.Unknown is left out, so the client never offers
        /// it as a choice.
        /// </summary>
        protected string GetJsGridRowTypes()
        {
            var items = new Dictionary<string, string>();
            foreach (RowType type in Enum.GetValues(typeof(RowType)))
            {
                if (type != RowType.Unknown)
                {
                    items.Add(((int)type).ToString(), Resources.Types.ResourceManager.GetString(type.ToString()));
                }
            }
            return JsonConvert.SerializeObject(items);
        }

        /// <summary>
        /// Returns the position for a new block. With no previous block, it appends after the
        /// highest position; for blocks at 0, 1 and 2 it returns 3, and for an empty questionnaire
        /// it returns 0. With a previous block at position 1, the blocks under it are shifted down,
        /// 2 is returned and sorted is set to true. If the previous id is not found, the result is
        /// 0 and sorted is left unchanged.
        /// </summary>
        public int CalculateBlockPosition(IQuestionnaireVersion questionnaire, int previousBlockId, ref bool sorted)
        {
            int blockPosition = 0;
            IBlock previousBlock = null;
            if (previousBlockId <= 0)
            {
                blockPosition = questionnaire.Blocks.Count() > 0 ? questionnaire.Blocks.Max(o => o.Position) + 1 : 0;
            }
            else
            {
                previousBlock = questionnaire.Blocks.SingleOrDefault(b => b.Id == previousBlockId);
                if (previousBlock != null)
                {
                    // Shifting the following blocks first frees previousBlock.Position + 1 so the
                    // new block can take that slot without clashing with a sibling.
                    EntitySortingHelper.MoveDownAllUnder(previousBlock);
                    blockPosition = previousBlock.Position + 1;
                    sorted = true;
                }
            }
            return blockPosition;
        }

        /// <summary>
        /// Item counterpart of CalculateBlockPosition. With no previous item id, it returns max
        /// position + 1, or 0 when the block is empty. Otherwise it shifts the items under the
        /// previous item down by one and returns that item's position + 1.
        /// </summary>
        public int CalculateBlockItemPosition(IBlock parentBlock, int previousBlockItemId)
        {
            int blockItemPosition = 0;
            IBlockItem blockItem = null;
            if (previousBlockItemId <= 0)
            {
                blockItemPosition = parentBlock.Items.Count() > 0 ? parentBlock.Items.Max(o => o.Position) + 1 : 0;
            }
            else
            {
                if (blockItem == null)
                    blockItem = parentBlock.Items.SingleOrDefault(b => b.Id == previousBlockItemId);
                EntitySortingHelper.MoveDownAllUnder(blockItem, 1);
                blockItemPosition = blockItem.Position + 1;
            }
            return blockItemPosition;
        }

        /// <summary>
        /// Returns false when checkIfShouldDeleteVariable says the variable qualifies. In that case
        /// the variable is also deleted and saved, unless withDelete is false. Returns true when
        /// the variable does not qualify, and also when the check or the delete throws; the
        /// exception is logged and not rethrown.
        /// </summary>
        private static bool VerifyComputeVariableInUse(IQuestionnaireContext context, IVariable variable, IQuestion question, bool withDelete = true)
        {
            var deleted = true;
            try
            {
                if (checkIfShouldDeleteVariable(context, variable, question))
                {
                    if (withDelete)
                    {
                        context.Variables.Delete(variable);
                        context.SaveChanges(false);
                    }
                    deleted = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return deleted;
        }

        /// <summary>
        /// A computed variable qualifies when no compute action for this question uses its name and
        /// its question is not a NetPromoter. For a computed variable on a NetPromoter question, it
        /// qualifies only when the question's HasFeedbackQuestion setting equals "False". Any other
        /// variable does not qualify.
        /// </summary>
        private static bool checkIfShouldDeleteVariable(IQuestionnaireContext context, IVariable variable, IQuestion question)
        {

            if (variable.VariableTypeEnum != VariableType.Computed || context.QuestionActions.ComputeVariableExistForQuestion(question.Id, variable.Name) || variable.Question.Type.Name == QuestionTypes.NetPromoter.ToString())
            {
                if (variable.VariableTypeEnum == VariableType.Computed)
                {
                    if (variable.Question.Type.Name == QuestionTypes.NetPromoter.ToString())
                        return variable.Question.Settings.FirstOrDefault(setting => setting.QuestionSettingDefinition.Name == "HasFeedbackQuestion").Value == "False";
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Produces a short display summary of an action: a target question name, a variable name,
        /// a subject, a URL and so on. Any exception while reading the properties is swallowed and
        /// leaves whatever text was set so far. Non-empty text is wrapped in an &lt;li&gt; element
        /// when inListItem is true.
        /// </summary>
        private static string GetActionResume(IQuestionnaireContext context, IQuestionAction action, bool inListItem = true)
        {
            var translatedAction = string.Empty;
            try
            {
                switch (action.Action)
                {
                    case QuestionActionType.BranchTo:

                        var questionName0 = action.GetPropertyValue(BranchToProperties.Question);
                        // Absolute branching stores the target question id, which is resolved to
                        // its name. Forward-relative branching stores an offset, which is shown as
                        // "+ " followed by the stored value, for example "+ 2".
                        if (action.GetPropertyValue(BranchToProperties.Relative) != QuestionActionBranchingType.ForwardRelative.ToString())
                        {
                            var questionId0 = 0;
                            IQuestion branchingQuestion = null;
                            if (!string.IsNullOrEmpty(questionName0) && int.TryParse(questionName0, out questionId0))
                            {
                                branchingQuestion = context.Questions.GetById(questionId0);
                            }
                            translatedAction = branchingQuestion != null ? branchingQuestion.Name : string.Empty;
                        }
                        else
                        {
                            translatedAction = "+ " + questionName0;
                        }
                        break;
                    case QuestionActionType.ComputeVariable:
                        translatedAction = action.GetPropertyValue(ComputeVariableProperties.VariableName);
                        break;
                    case QuestionActionType.ExitSurvey:
                        var enumAction = ExitSurveyValues.None;
                        // The resource key combines "ActionExitType" with the enum's value string.
                        // If the stored status does not parse, the text stays empty.
                        if (Enum.TryParse(action.GetPropertyValue(ExitSurveyProperties.Status), out enumAction))
                        {
                            translatedAction = Resources.Types.ResourceManager.GetString("ActionExitType" + enumAction.ToValueString());
                        }
                        break;
                    case QuestionActionType.PanelistReward:
                        translatedAction = string.Format(Resources.InlineTexts.ActionPointsReward, action.GetPropertyValue(PanelistRewardProperties.Points));
                        break;
                    case QuestionActionType.SendEmail:
                        translatedAction = action.GetPropertyValue(SendEmailProperties.Subject);
                        // Falls back to the localized "To" label followed by the recipient when
                        // the email has no subject.
                        if (string.IsNullOrEmpty(translatedAction))
                        {
                            translatedAction = Resources.Labels.To + ": " + action.GetPropertyValue(SendEmailProperties.To);
                        }
                        break;
                    case QuestionActionType.SetLoopRow:
                        translatedAction = action.GetPropertyValue(SetLoopRowProperties.LoopingRoster);
                        break;
                    case QuestionActionType.SetVariableValue:
                        // The property holds a variable id, despite the local name. The summary is
                        // empty when it is missing, is not numeric or matches no variable.
                        var questionName5 = action.GetPropertyValue(SetVariableValueProperties.VariableId);
                        var questionId5 = 0;
                        IVariable variable = null;
                        if (!string.IsNullOrEmpty(questionName5) && int.TryParse(questionName5, out questionId5))
                        {
                            variable = context.Variables.GetById(questionId5);
                        }
                        translatedAction = variable != null ? variable.Name : string.Empty;
                        break;
                    case QuestionActionType.Selection:
                        // The selection is stored as serialized JSON; the summary lists its
                        // variable names joined with ", ".
                        var selection = TorriraSerializer.Deserialize<SelectionDefinition>(action.GetPropertyValue(SelectionProperties.JSONDefinition));
                        translatedAction = (selection != null && selection.Variables.Count > 0) ?
                        string.Join(", ", selection.Variables.Select(x => x.VariableName)) : string.Empty;
                        break;
                    case QuestionActionType.SetPanelistData:
                        var dataName = action.GetPropertyValue(SetPanelistDataProperties.PanelId);
                        int defId = 0;
                        PanelNameDTO datadef = null;
                        if (int.TryParse(dataName, out defId))
                        {
                            // The stored value is a panel id, and the panel's name is shown only
                            // when the lookup returns a match.
                            if ((datadef = DataContext.Current.Panel.GetPanelName(defId)) != null)
                            {
                                translatedAction = datadef.Name;
                            }
                        }
                        break;
                    case QuestionActionType.ExecuteSQL:
                        // An empty mapping property gives an empty mapping object, so the summary
                        // is an empty string rather than a deserialization of empty text.
                        var mapping = string.IsNullOrEmpty(action.GetPropertyValue(ExecuteSQLProperties.Mapping)) ?
                            new ActionExecuteSQLResultMapping() : JsonConvert.DeserializeObject<ActionExecuteSQLResultMapping>(action.GetPropertyValue(ExecuteSQLProperties.Mapping));
                        translatedAction = string.Join(", ", mapping.Mapping.Select(m => m.VariableName));
                        break;
                    case QuestionActionType.MobileAudioRecording:
                        var type = action.GetPropertyValue(MobileAudioRecordingProperties.Mode);
                        // The stored mode string is itself the resource key of the label.
                        translatedAction = Resources.Labels.ResourceManager.GetString(type);
                        break;
                    case QuestionActionType.ExecUrl:
                        translatedAction = action.GetPropertyValue(ExecUrlProperties.TargetUrl);
                        break;
                }
            }
            catch { }
            if (!string.IsNullOrEmpty(translatedAction) & inListItem)
            {
                translatedAction = "<li>" + translatedAction + "</li>";
            }

            return translatedAction;
        }

        /// <summary>
        /// Throws OutOfLicenseException when the questions after adding would exceed the licensed
        /// maximum. With a limit of 50, a base of 49 and 1 added gives 50 and passes, while a base
        /// of 50 gives 51 and throws. When no base count is passed, the current question count of
        /// the context is used. An unlimited license never throws.
        /// </summary>
        private void ValidateMaxQuestionsLimit(IQuestionnaireContext questionnaireContext, int? baseQuestionCount = null, int addedQuestionCount = 1)
        {
            var licenseInfo = DataContext.Current.License.GetMaxValue(LicenseCounterType.MaxQuestions);
            if (!baseQuestionCount.HasValue)
                baseQuestionCount = questionnaireContext.Questions.GetQuestionCount();
            if (!licenseInfo.IsUnlimited && baseQuestionCount + addedQuestionCount > licenseInfo.Value)
            {
                throw new OutOfLicenseException(LicenseCounterType.MaxQuestions,licenseInfo.Value);
            }
        }

        /// <summary>
        /// Creates and saves skip logic for the block only when it has none, so callers can then
        /// read _block.SkipLogic.
        /// </summary>
        private static void EnsureBlockSkipLogicCreated(IQuestionnaireContext _context, IBlock _block)
        {
            if (_block.SkipLogic == null)
            {
                _context.Blocks.CreateBlockSkipLogic(_block);
                _context.SaveChanges(true);
            }
        }

        /// <summary>
        /// Returns the values of every block in the questionnaire plus one entry per question type,
        /// serialized as JSON.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public string GetQuestionnaireInitialData(int surveyId)
        {
            var values = new List<QuestionnaireValueItem>();
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var blocks = context.Blocks.GetAllBlocks();
                GetQuestionnaireData(context, blocks, values);
            }
            return JsonConvert.SerializeObject(values);
        }

        /// <summary>
        /// Appends the blocks in position order, each followed by its questions, and then one entry
        /// per question type. Each question type gets its id as value and a label from the resource
        /// key "QuestionTypes" plus the type name. Callers rely on this order when they read the
        /// list.
        /// </summary>
        private void GetQuestionnaireData(IQuestionnaireContext context, IEnumerable<IBlock> blocks, List<QuestionnaireValueItem> values)
        {
            foreach (var block in blocks.OrderBy(b => b.Position))
            {
                GetValuesForBlock(context, values, block);
            }

            foreach (var questionType in context.QuestionTypes.GetQuestionTypes().ToArray())
            {
                values.Add(new QuestionnaireValueItem(questionType.Name, questionType.Id.ToString(), Resources.Types.ResourceManager.GetString("QuestionTypes" + questionType.Name), QuestionnaireValueType.QuestionType, 0, 0));
            }
        }

        /// <summary>
        /// Returns the values of one block together with the actions scoped to that block. An
        /// unknown block id yields "[]".
        /// </summary>
        public string GetBlockValues(int surveyId, int blockId)
        {
            var values = new List<QuestionnaireValueItem>();
            using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var block = questionnaireContext.Blocks.GetById(blockId);
                if (block != null)
                {
                    GetValuesForBlock(questionnaireContext, values, block, true);
                    GetQuestionnaireActions(questionnaireContext, values, blockId, null);
                }
            }
            return JsonConvert.SerializeObject(values);
        }

        /// <summary>
        /// Returns the values of one question together with the actions scoped to that question. An
        /// unknown question id yields "[]".
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public string GetQuestionValues(int surveyId, int questionId)
        {
            var values = new List<QuestionnaireValueItem>();
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var question = context.Questions.GetById(questionId);
                if (question != null)
                {
                    GetValuesForQuestion(context, values, question);
                    GetQuestionnaireActions(context, values, null, questionId);
                }
            }
            return JsonConvert.SerializeObject(values);
        }

        /// <summary>
        /// Adds one entry for the block, carrying its position, and then the values of each
        /// question in it. Questions are ordered by name rather than by position. Block items that
        /// are not questions are skipped. The eagerLoad flag is not read here.
        /// </summary>
        private void GetValuesForBlock(IQuestionnaireContext context, List<QuestionnaireValueItem> values, IBlock block, bool eagerLoad = false)
        {
            values.Add(new QuestionnaireValueItem(block.Name, block.Id.ToString(), string.Empty, QuestionnaireValueType.Block, 0, block.Id) { Pos = block.Position });
            if (block.Items.Count() > 0)
            {
                foreach (var blockItem in block.Items.OfType<IQuestion>().OrderBy(q => q.Name))
                {
                    GetValuesForQuestion(context, values, blockItem);
                }
            }
        }
    }
}
