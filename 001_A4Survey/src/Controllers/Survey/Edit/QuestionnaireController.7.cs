/*
 * Serves JSON lookup data to the questionnaire editor and manages computed variables and copied
 * question actions. Most actions open a questionnaire context for the session's client and user,
 * read or change entities through it, and serialize the outcome with Json.NET before the context
 * is disposed. Lists of questions, variables, choices and actions are flattened into
 * QuestionnaireValueItem records. Computed-variable edits follow a set order: variables are
 * created or renamed in the database before the action that names them is saved. If that action is
 * abandoned, the client calls the undo or delete methods to roll those changes back.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using Evsano.Model.SAT.Enums;
using A4Survey.Filters;
using A4Survey.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Text.RegularExpressions;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.BLL;
using Evsano.Resources;
using Evsano.API.Enums.Actions;
using A4Survey.Results;
using Evsano.API.Enums.Security;
using Evsano.API.Library;
using System.Data;
using Newtonsoft.Json;


namespace A4Survey.Controllers.Survey.Edit
{
    public partial class QuestionnaireController : Controller
    {
        /// <summary>
        /// Holds one match as a question id and name, the kind of object that matched and the
        /// matched text; the private setters mean the values are fixed once the constructor has
        /// run.
        /// </summary>
        public class SearchResult
        {
            public SearchResult(int questionId, string questionName, string objectType, string value)
            {
                this.QuestionId = questionId;
                this.QuestionName = questionName;
                this.ObjectType = objectType;
                this.Value = value;
            }

            public int QuestionId
            {
                get;
                private set;
            }

            public string QuestionName
            {
                get;
                private set;
            }

            public string ObjectType
            {
                get;
                private set;
            }

            public string Value
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Carries one rename entry as posted by the client: Name is the name to restore, NewName
        /// the name the variable has now, and Deleted marks entries that
        /// UndoComputeVariablesChanges must skip.
        /// </summary>
        public class EditComputeVariableItem
        {
            public string Name
            {
                get;
                set;
            }

            public string NewName
            {
                get;
                set;
            }

            public bool Deleted
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Matches from a '&lt;' to the nearest following '&gt;', across newlines as well, so
        /// "&lt;b&gt;Yes&lt;/b&gt;" becomes "Yes" once every match is replaced with an empty
        /// string.
        /// </summary>
        protected static Regex htmlTagsPattern = new Regex("<(.|\n)*?>");

        public enum QuestionLogicItemType
        {
            AskLogic,
            SkipLogic,
            BranchTo,
            ComputeVariable,
            ExitSurvey,
            Selection,
            SendEmail,
            SetLoopRow,
            SetVariableValue,
            SetPanelistData
        }

        /// <summary>
        /// The members carry explicit numbers, so each one's integer value stays fixed whatever
        /// order they are declared in.
        /// </summary>
        public enum ExitSurveyValues
        {
            None = 0,
            Completed = 1,
            ScreenedOut = 3,
            Interrupted = 4,
            Quota = 5
        }

        /// <summary>
        /// A flat record that the editor receives as JSON; ids are stored as strings, and the three
        /// constructors chain so that every item at least has a name, value, label, type, question
        /// id and block id.
        /// </summary>
        public class QuestionnaireValueItem
        {
            public string Name
            {
                get;
                set;
            }

            public string Value
            {
                get;
                set;
            }

            public string Label
            {
                get;
                set;
            }

            public QuestionnaireValueType Type
            {
                get;
                set;
            }

            public string QId
            {
                get;
                set;
            }

            public string BId
            {
                get;
                set;
            }

            public string VType
            {
                get;
                set;
            }

            public bool VIsSecuredTemporaryVariable
            {
                get;
                set;
            }

            public string QType
            {
                get;
                set;
            }

            public string CLId
            {
                get;
                set;
            }

            public string QName
            {
                get;
                set;
            }

            public int BlockPos
            {
                get;
                set;
            }

            public int Pos
            {
                get;
                set;
            }

            public bool QActive
            {
                get;
                set;
            }

            /// <summary>
            /// Question and block ids are turned into strings here, so every item serializes its
            /// ids the same way whichever constructor built it.
            /// </summary>
            public QuestionnaireValueItem(string name, string value, string label, QuestionnaireValueType type, int questionId, int blockId)
            {
                this.Name = name;
                this.Value = value;
                this.Label = label;
                this.Type = type;
                this.QId = questionId.ToString();
                this.BId = blockId.ToString();
            }

            /// <summary>
            /// Used for actions: QName is the question that owns the action and Pos is the action's
            /// position.
            /// </summary>
            public QuestionnaireValueItem(string name, string value, string label, QuestionnaireValueType type, int questionId, int blockId, string actionQuestionName, int position) : this(name, value, label, type, questionId, blockId)
            {
                this.QName = actionQuestionName;
                this.Pos = position;
            }

            /// <summary>
            /// Used for variables: QType holds the owning question type's id as a string, and CLId
            /// is "0" when the variable has no choice list.
            /// </summary>
            public QuestionnaireValueItem(string name, string value, string label, QuestionnaireValueType type, int questionId, int blockId, string variableType, string choiceListId, bool isSecuredTemporaryVariable = false, string qType = "")
                    : this(name, value, label, type, questionId, blockId)
            {
                this.VType = variableType;
                this.VIsSecuredTemporaryVariable = isSecuredTemporaryVariable;
                this.CLId = choiceListId;
                this.QType = qType;
            }
        }

        /// <summary>
        /// In this file only Question, Variable, Choice, PreLoadAction and PostAnswerAction are
        /// produced.
        /// </summary>
        public enum QuestionnaireValueType
        {
            Block,
            Question,
            QuestionType,
            Variable,
            Choice,
            PreLoadAction,
            PostAnswerAction
        }

        /// <summary>
        /// Type is 0 for a questionnaire language and 1 for a time zone, as set in
        /// GetSystemChoices.
        /// </summary>
        public class SystemChoice
        {
            public string Key { get; set; }

            public string Value { get; set; }

            public int Type { get; set; }

            public SystemChoice(string key, string value, int type)
            {
                this.Key = key;
                this.Value = value;
                this.Type = type;
            }
        }

        #region GetVariablesAndActions


        /// <summary>
        /// Adds one Question item for the question, then one Variable item for each of its
        /// variables, sorted by name; all of them share the question and block ids.
        /// </summary>
        private void GetValuesForQuestion(IQuestionnaireContext context, List<QuestionnaireValueItem> values, IQuestion question)
        {
            var questionId = ((IEntity)question).Id;
            var blockId = ((IBlockItem)question).BlockId.Value;
            // BlockPos and Pos together give the question's place in the questionnaire, and
            // QActive passes the question's active flag on to the client.
            QuestionnaireValueItem qvi = new QuestionnaireValueItem(question.Name, ((IEntity)question).Id.ToString(), string.Empty, QuestionnaireValueType.Question, questionId, blockId) { QType = ((IEntity)question.Type).Id.ToString(), Pos = ((IBlockItem)question).Position, BlockPos = ((IBlockItem)question).Block.Position, QActive = question.Active };
            IVariable variable = question.Variables.FirstOrDefault();
            // CLId on the question item comes from its first variable only; it stays null when the
            // question has no variables and is "0" when that variable has no choice list.
            if (variable != null)
            {
                qvi.CLId = (variable.ChoiceListId.HasValue ? variable.ChoiceListId.Value.ToString() : "0");
            }
            values.Add(qvi);

            foreach (var variable2 in question.Variables.OrderBy(x => x.Name))
            {
                // A variable is listed only when VerifyComputeVariableInUse returns true for it,
                // with the last argument set to true.
                if (VerifyComputeVariableInUse(context, variable2, question, true))
                {
                    values.Add(new QuestionnaireValueItem(variable2.Name, ((IEntity)variable2).Id.ToString(), string.Empty, QuestionnaireValueType.Variable, questionId, blockId, variable2.VariableType.ToString(), variable2.ChoiceListId.HasValue ? variable2.ChoiceListId.Value.ToString() : "0", variable2.IsSecuredTemporaryVariable, ((IEntity)question.Type).Id.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns the choices of one choice list as JSON items of type Choice, each tagged with
        /// the caller's variable name, question id and block id so the client can tie them back to
        /// the variable.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public string GetVariableChoices(int surveyId, int choiceListId, string variableName, int questionId, int blockId)
        {
            List<QuestionnaireValueItem> values = new List<QuestionnaireValueItem>();
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
            {
                // The choices are loaded eagerly before the list is fetched, so the loop below
                // reads them in one load.
                context.EagerLoadChoices(choiceListId);
                IChoiceList choiceList = context.ChoiceLists.GetById(choiceListId);
                // When the list id is unknown, nothing is added and the method returns an empty
                // JSON array.
                if (choiceList != null)
                {
                    string language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    foreach (IChoice choice in choiceList.Choices.OrderBy(x => x.Position))
                    {
                        // Only the text in the survey's default language is used; a choice with no
                        // text in that language gets an empty label part.
                        IChoiceText text = choice.Texts.Where(x => x.Language == language).FirstOrDefault<IChoiceText>();
                        string strippedValue = (text != null) ? htmlTagsPattern.Replace(text.Text, string.Empty) : string.Empty;
                        // Example: value "2" with text "<i>No</i> " gives the label "2 - No"; a
                        // choice with no text gives "2 - ".
                        string label = string.Format("{0} - {1}", choice.Value, strippedValue.Trim());
                        values.Add(new QuestionnaireValueItem(variableName, choice.Value, label, QuestionnaireValueType.Choice, questionId, blockId));
                    }
                }
            }
            return JsonConvert.SerializeObject(values);
        }

        /// <summary>
        /// Returns every action of the questionnaire as JSON; passing null for both block and
        /// question leaves the query unfiltered.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public string GetQuestionnaireActions(int surveyId)
        {
            List<QuestionnaireValueItem> values = new List<QuestionnaireValueItem>();
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
            {
                GetQuestionnaireActions(context, values, null, null);
            }

            return JsonConvert.SerializeObject(values);
        }

        /// <summary>
        /// Builds a list with the questionnaire actions
        /// </summary>
        /// <param name="context">The context to operate over</param>
        /// <param name="values">The list to fill</param>
        /// <param name="blockId">
        /// The block identifier;
        /// Null to fetch all
        /// </param>
        /// <param name="questionId">
        /// The question identifier;
        /// Null to fetch all
        /// </param>
        private void GetQuestionnaireActions(IQuestionnaireContext context, List<QuestionnaireValueItem> values, int? blockId, int? questionId)
        {
            // Both variables are declared outside the loop and set again for each action, so
            // nothing carries over from one action to the next.
            IQuestion question = null;
            QuestionnaireValueType valueType = QuestionnaireValueType.PreLoadAction;

            foreach (var action in context.QuestionActions.GetQuestionnaireActions(context.QuestionnaireId, blockId, questionId))
            {
                // Any action that is not a pre-load action is cast to a post-answer action; an
                // object of any other kind would make that cast throw.
                if (action is IQuestionPreLoadAction)
                {
                    question = ((IQuestionPreLoadAction)action).Question;
                    valueType = QuestionnaireValueType.PreLoadAction;
                }
                else
                {
                    question = ((IQuestionPostAnswerAction)action).Question;
                    valueType = QuestionnaireValueType.PostAnswerAction;
                }

                // A block filter given by the caller is used as the block id; without one, each
                // action's question supplies its own block.
                int questionBlockId = blockId.HasValue ? blockId.Value : question.BlockId.Value;
                // Name is the action type as text, Value is the action id, and Label is the
                // summary built by GetActionResume with its flag set to false.
                values.Add(new QuestionnaireValueItem(action.Action.ToString(), action.Id.ToString(), GetActionResume(context, action, false), valueType, question.Id, questionBlockId, question.Name, action.Position));
            }
        }

        #endregion


        #region GetQuestionCategories

        /// <summary>
        /// Returns the questionnaire's question categories as JSON and makes sure there is at least
        /// one.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public string GetQuestionCategories(int surveyId)
        {
            IEnumerable<ICategory> categories = null;
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
            {
                categories = context.Categories.GetQuestionCategories();
                // When no categories exist, one named "Default" is created and saved, and the
                // query runs again, so the caller never gets an empty list here.
                if (categories.Count() == 0)
                {
                    //This shouldn't occur, but if it does, create a default category
                    context.Categories.CreateQuestionCategory("Default");
                    context.SaveChanges(false);
                    categories = context.Categories.GetQuestionCategories();
                }
            }

            return JsonConvert.SerializeObject(categories);
        }

        #endregion


        #region SystemChoices

        /// <summary>
        /// Builds one combined list for the editor: the questionnaire's languages first with Type
        /// 0, then the system time zones with Type 1.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public string GetSystemChoices(int surveyId)
        {
            List<SystemChoice> list = new List<SystemChoice>();
            try
            {
                using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
                {
                    var questionnaireLanguages = context.QuestionnaireVersion.Languages;
                    string language = null;
                    // Key is the language code as stored on the questionnaire, and Value is the
                    // display label that LanguageHelpers returns for it.
                    foreach (var item in questionnaireLanguages)
                    {
                        language = LanguageHelpers.GetLanguageLabel(item.Language);
                        list.Add(new SystemChoice(item.Language, language, 0));
                    }
                }

                // Time zones are read from the system data after the questionnaire context has
                // been disposed, as they do not depend on the survey.
                DataTable timeZones = Evsano.Data.DataContext.System.GetTimeZones();
                foreach (DataRow timeZone in timeZones.Rows)
                {
                    // Convert.ToString turns a database null in the Id or TimeZoneLabel column
                    // into an empty string instead of throwing.
                    list.Add(new SystemChoice(Convert.ToString(timeZone["Id"]), Convert.ToString(timeZone["TimeZoneLabel"]), 1));
                }
            }
            catch (Exception ex)
            {
                // Any failure is thrown again as a plain Exception that carries only the original
                // message.
                throw new Exception(ex.Message);
            }
            return JsonConvert.SerializeObject(list);
        }

        #endregion


        #region Panels

        /// <summary>
        /// Returns, as JSON, the panel names that GetPanelNameDTOs yields for the signed-in user's
        /// id.
        /// </summary>
        public string GetPanels()
        {
            return JsonConvert.SerializeObject(Evsano.Data.DataContext.Current.Panel.GetPanelNameDTOs(this.Session.User.Id));
        }

        public string GetPanelAttributes()
        {
            // The built-in system and public panelist property names come first, in their declared
            // order, each with Id 0, PanelId 0 and IsRequired false; the stored attributes come
            // after them, sorted by name.
            return JsonConvert.SerializeObject((from x in PanelistProperties.System.Concat(PanelistProperties.Public)
                                                select new PanelAttributeDTO { Id = 0, PanelId = 0, Name = x, IsRequired = false }).ToList().Concat(from x in Evsano.Data.DataContext.Current.Panel.GetPanelAttributes(null)
                                                                                                                                                    select new PanelAttributeDTO
                                                                                                                                                    {
                                                                                                                                                        Id = x.Id,
                                                                                                                                                        PanelId = x.PanelId,
                                                                                                                                                        Name = x.Name,
                                                                                                                                                        IsRequired = x.IsRequired
                                                                                                                                                    } into dto
                                                                                                                                                    orderby dto.Name
                                                                                                                                                    select dto));
        }

        #endregion



        #region AddNewVariable

        /// <summary>
        /// Returns the id of the computed variable named variableName on the question, or -1 when
        /// the question does not exist.
        /// </summary>
        public int CreateComputeVariable(int surveyId, int questionId, string variableName)
        {
            int result = -1;
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Context.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
            {
                var question = context.Questions.GetById(questionId);
                if (question != null)
                {
                    // The name is looked up across the whole questionnaire, so a name taken by
                    // another question is refused.
                    var variable = context.Variables.GetByName(context.QuestionnaireId, variableName);
                    if (variable != null)
                    {
                        // An existing variable is reused only when it belongs to this question and
                        // VerifyComputeVariableInUse returns false for it; otherwise
                        // ItemAlreadyExistsException is thrown. Example: "TOTAL" on question 5 and
                        // not in use returns its id without creating anything.
                        if (variable.QuestionId != questionId || VerifyComputeVariableInUse(context, variable, question, false))
                        {
                            throw new ItemAlreadyExistsException(typeof(IVariable), variableName);
                        }
                    }
                    else
                    {
                        // The new variable is saved at once so that its database id is available
                        // to return.
                        variable = context.Variables.CreateVariable(question, VariableType.Computed, variableName);
                        context.SaveChanges(true, false);
                    }
                    result = variable.Id;
                }
            }

            return result;
        }

        #endregion


        #region ComputeVariableActions

        /// <summary>
        /// Renames a computed variable that was created for an action the client has not saved yet.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult RenameComputeVariableOfNonPersistedAction(int surveyId, int questionId, int variableId, string variableName)
        {
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Context.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
            {
                var variable = context.Variables.GetById(variableId);
                // The rename happens only if the variable exists, is of the Computed type and
                // belongs to the given question; in every other case nothing changes.
                if (variable != null && variable.VariableTypeEnum == VariableType.Computed && variable.QuestionId == questionId)
                {
                    // Names are stored in upper case, so "score" becomes "SCORE".
                    variable.Name = variableName.ToUpper();
                    context.SaveChanges(true, false);
                }
            }
            // The same success result is returned whether or not a rename took place.
            return new JsonNetActionResult(string.Empty, true, "G", false, false);
        }


        /// <summary>
        /// Reverses client-side renames of computed variables, then returns the question's values
        /// so the client can refresh its list.
        /// </summary>
        public string UndoComputeVariablesChanges(int surveyId, int questionId, string computeVariablesData)
        {
            if (!string.IsNullOrEmpty(computeVariablesData))
            {
                using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Context.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
                {
                    // The JSON is an array of EditComputeVariableItem; entries with no NewName or
                    // with Deleted set are skipped. Example: {Name:"total", NewName:"SUM"} renames
                    // the variable now called SUM back to TOTAL.
                    foreach (EditComputeVariableItem item in JsonConvert.DeserializeObject<IEnumerable<EditComputeVariableItem>>(computeVariablesData).Where(x => !string.IsNullOrEmpty(x.NewName) && !x.Deleted).ToArray<EditComputeVariableItem>())
                    {
                        var variable = context.Variables.GetByName(surveyId, item.NewName);
                        // As with a rename, only a Computed variable on the given question is
                        // changed.
                        if (variable != null && variable.VariableTypeEnum == VariableType.Computed && variable.QuestionId == questionId)
                        {
                            variable.Name = item.Name.ToUpper();
                        }
                        // Changes are saved after every entry rather than once at the end.
                        context.SaveChanges(true, false);
                    }
                }
            }
            // A null or empty payload skips straight to returning the current values.
            return GetQuestionValues(surveyId, questionId);
        }


        /// <summary>
        /// Runs VerifyComputeVariableInUse with its flag set to true for the question's variables,
        /// either those named variableName or, when the name is null, all of them.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult DeleteComputeVariablesOfNonPersistedAction(int surveyId, int questionId, string variableName)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id, false))
            {
                var question = context.Questions.GetById(questionId);
                if (question != null)
                {
                    // ToArray copies the matching variables first, so the loop works on a fixed
                    // list while the calls inside it run.
                    foreach (var variable in question.Variables.Where(x => variableName == null || x.Name == variableName).ToArray())
                    {
                        // The return value is not used; the call is made once for each matching
                        // variable.
                        VerifyComputeVariableInUse(context, variable, question, true);
                    }
                }
            }
            // The same success result is returned whether or not the question was found.
            return new JsonNetActionResult(string.Empty, true, "G");
        }

        #endregion


        #region CopyActions

        /// <summary>
        /// Creates a fresh computed variable for a copied compute-variable action and returns the
        /// action, with its VariableName set to the new variable, as JSON.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult CreateComputeVariableActionCopy(int surveyId, int questionId, int actionId, string variableName)
        {
            JsonNetActionResult result = null;
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Context.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
            {
                var question = context.Questions.GetById(questionId);
                // An actionId of 0 means there is no stored action; the variable name then has to
                // come from variableName.
                var action = actionId == 0 ? null : context.QuestionActions.GetById(actionId);

                var variable = this.CreateComputeVariableForCopy(context, question, action, variableName);

                // When no variable could be created, the method returns null instead of a result
                // object.
                if (variable != null)
                {
                    if (action == null)
                    {
                        // The new action is only built in memory here, so that it can carry the
                        // property and be serialized for the client.
                        action = new QuestionPostAnswerAction();
                    }
                    action.SetPropertyValue<ComputeVariableProperties>(ComputeVariableProperties.VariableName, variable.Name);
                    // The client receives the new variable's id as a string, the action serialized
                    // with JsonActionConverter, and the property name and value it should apply.
                    result = new JsonNetActionResult(new
                    {
                        VariableId = variable.Id.ToString(),
                        Action = JsonConvert.SerializeObject(action, new JsonConverter[]
                        {
                            new JsonActionConverter(context)
                        }),
                        Property = ComputeVariableProperties.VariableName,
                        Value = variable.Name
                    }, true, "G", false, false);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates and saves a computed variable whose name is derived from a base name, and
        /// returns it, or returns null if the inputs give no name.
        /// </summary>
        IVariable CreateComputeVariableForCopy(IQuestionnaireContext context, IQuestion question, IQuestionAction action, string variableName)
        {
            IVariable variable = null;
            // There must be a question, and either an action or an explicit name to take the base
            // name from.
            if (question != null && (action != null || !string.IsNullOrEmpty(variableName)))
            {
                // An explicit variableName wins; otherwise the base name is the VariableName
                // property of the action being copied.
                string baseName = !string.IsNullOrEmpty(variableName) ? variableName : (action != null ? action.GetPropertyValue<ComputeVariableProperties>(ComputeVariableProperties.VariableName) : null);
                // GetNewVariableName is given the question's current variable names so that it can
                // produce a name different from them.
                string newVarName = !string.IsNullOrEmpty(baseName) ? context.Questions.GetNewVariableName(context.QuestionnaireId, baseName, question.Variables.Select(x => x.Name).ToArray()) : null;
                if (!string.IsNullOrEmpty(newVarName))
                {
                    variable = context.Variables.CreateVariable(question, VariableType.Computed, newVarName);
                    context.SaveChanges(true, false);
                }
            }
            return variable;
        }

        /// <summary>
        /// Takes a JSON array of action ids, for example "[12,15]", and returns each found action
        /// prepared as a copy, or null when none of the ids match an action.
        /// </summary>
        public JsonNetActionResult GetActionCopies(int surveyId, int questionId, string copyActions)
        {
            var actions = new List<object>();
            IQuestion question = null;

            // A null or empty string is treated as no ids and leads straight to the null result.
            var copyActionsArry = string.IsNullOrEmpty(copyActions) ? null : JsonConvert.DeserializeObject<IEnumerable<int>>(copyActions);
            if (copyActionsArry != null && copyActionsArry.Count() > 0)
            {
                using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(base.Context.Session.ClientId, surveyId, base.Context.Session.User.Id, false))
                {
                    // One converter is created and shared by every action serialized in this
                    // request.
                    JsonActionConverter jsonConverter = new JsonActionConverter(context);
                    foreach (int actionId in copyActionsArry)
                    {
                        IQuestionAction action = context.QuestionActions.GetById(actionId);
                        // Ids that do not resolve to an action are skipped and produce no entry.
                        if (action != null)
                        {
                            IVariable cvar = null;
                            int cvarId = 0;
                            string cvarName = string.Empty;
                            switch (action.Action)
                            {
                                case QuestionActionType.ComputeVariable:
                                    {
                                        // The target question is loaded the first time a
                                        // compute-variable action appears and is reused for the
                                        // rest of the loop.
                                        question = question ?? context.Questions.GetById(questionId);
                                        // Each copied compute-variable action gets its own new
                                        // variable, so two copies of the same action end up with
                                        // two distinct variables.
                                        cvar = CreateComputeVariableForCopy(context, question, action, null);
                                        cvarId = cvar.Id;
                                        cvarName = cvar.Name;
                                        break;
                                    }
                                case QuestionActionType.SendEmail:
                                    {
                                        // The Body property of an email action is encoded before
                                        // the action is serialized below.
                                        action.EncodeActionProperty("Body");
                                        break;
                                    }
                            }
                            // When a variable was created, the summary is built with its new name
                            // instead of the name stored on the original action.
                            string summary = context.QuestionActions.GetActionSummary(action, cvar == null ? null : cvar.Name);
                            // ComputeVariableId stays 0 and ComputeVariableName stays empty for
                            // any action that is not a compute-variable action.
                            actions.Add(new
                            {
                                ActionId = actionId,
                                Action = action.Action.ToString(),
                                ActionSummary = summary,
                                ActionCode = JsonConvert.SerializeObject(action, new JsonConverter[]
                                        {
                                            jsonConverter
                                        }),
                                ComputeVariableId = cvarId,
                                ComputeVariableProperty = ComputeVariableProperties.VariableName,
                                ComputeVariableName = cvarName
                            });
                        }
                    }
                }
            }

            // An empty list is returned as null instead of an empty success result.
            return (actions.Count <= 0) ? null : new JsonNetActionResult(actions, true, "G", false, false);
        }

        #endregion

    }
}
