/*
 * Creates survey controls and writes a question's edited settings, choices, logic and variable
 * positions into a questionnaire context, for derived question-type managers to build on.
 * UpdateQuestion is the main path: it stamps and renames the question, consumes the setting keys
 * it knows (text, flags, actions, ask and skip logic), stores what is left as generic and
 * translatable settings, rebuilds the question's indexes and references, checks licence limits,
 * and saves twice around the renumbering of variables. Choice helpers replace a variable's or
 * choice list's choices from posted data, reject duplicate codes and recompute MaxMention and
 * HasOpenEnd for every variable on the list. The licence facade is the only state kept on the
 * instance, and limit checks run only once it has been set.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.Indexers;
using Evsano.API.Logging;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Licensing;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SAT.Converters;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Abstract base for question-type managers; derived types supply the control through
    /// CreateStandardControl and may override the virtual steps of the update pipeline, such as
    /// renaming, limit checks and variable positioning.
    /// </summary>
    public abstract class BaseQuestionManager : IQuestionTypeManager
    {
        /// <summary>
        /// Set through SetLicenseFacade; while it is null, ValidateLimits performs no checks at
        /// all.
        /// </summary>
        protected ILicenseFacade licenseFacade;

        /// <summary>
        /// Must be overridden by concrete type managers that create their control through this method.
        /// </summary>
        protected virtual IWebSurveyControl CreateStandardControl()
        {
            throw new NotImplementedException("Manager classes deriving from BaseQuestionManager must implement this creator method unless they are used to create objects in another way. See BaseTextQuestionManager for an example.");
        }

        /// <summary>
        /// Mobile rendering falls back to the standard control unless a derived manager overrides
        /// this.
        /// </summary>
        protected virtual IWebSurveyControl CreateMobileControl()
        {
            return this.CreateStandardControl();
        }

        /// <summary>
        /// Calls the creator on every call, so whether a control is reused is up to the derived
        /// manager.
        /// </summary>
        public ISurveyControl GetStandardControl()
        {
            return this.CreateStandardControl();
        }

        public ISurveyControl GetMobileControl()
        {
            return this.CreateMobileControl();
        }

        public void SetLicenseFacade(ILicenseFacade licenseFacade)
        {
            this.licenseFacade = licenseFacade;
        }

        /// <summary>
        /// Creation goes through the same pipeline as an update, so a new question also gets
        /// LastModifiedBy and LastModificationDate set to the creator and the current UTC time.
        /// </summary>
        public virtual void CreateQuestion(IQuestionnaireContext context, IQuestion question, String language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, Int32 createdBy)
        {
            question.CreatedBy = createdBy;
            UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        /// <summary>
        /// The settings dictionary is changed in place: each key handled below is removed, so
        /// SetSettings only receives what no step consumed and the caller's dictionary is left
        /// without those keys.
        /// </summary>
        public virtual void UpdateQuestion(IQuestionnaireContext context, IQuestion question, String language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, Int32 createdBy)
        {
            question.LastModificationDate = DateTime.UtcNow;
            question.LastModifiedBy = createdBy;

            // The change log entry uses the question's current name, written before any rename
            // below.
            context.AppendUpdateChangeLog(ChangeLogObjectType.Question, question.Id, question.Name);
            // Runs before the rename, so a name taken by another question throws
            // ItemAlreadyExistsException and leaves the question's name unchanged.
            if (context.Questions.CheckQuestionNameExists(question, name))
            {
                throw new ItemAlreadyExistsException(typeof(IQuestion), name);
            }

            if (question.Name != name)
            {
                // Virtual so derived managers can do more than assign the name when it changes.
                ChangeQuestionName(context, question, name);
            }

            if (settings.ContainsKey("title"))
            {
                // Posted text arrives HTML-encoded; it is decoded and written for the given
                // language only when it differs from what is already stored.
                var title = HttpUtility.HtmlDecode(Convert.ToString(settings["title"]));
                if (title != null && title != question.GetTitle(language))
                    question.SetTitle(language, title);

                settings.Remove("title");
            }

            if (settings.ContainsKey("text"))
            {
                var text = HttpUtility.HtmlDecode(Convert.ToString(settings["text"]));
                if (text != null && text != question.GetText(language))
                    question.SetText(language, text);

                settings.Remove("text");
            }
            if (settings.ContainsKey("shortText"))
            {
                var text = HttpUtility.HtmlDecode(Convert.ToString(settings["shortText"]));
                if (text != null && text != question.GetShortText(language))
                    question.SetShortText(language, text);

                settings.Remove("shortText");
            }

            if (settings.ContainsKey("answerRequired"))
            {
                // Enum.Parse accepts the member name or its numeric value as text; any other value
                // throws, so the update stops before anything is saved.
                question.AnswerRequired = (AnswerRequired)(Enum.Parse(typeof(AnswerRequired), settings["answerRequired"].ToString()));
                settings.Remove("answerRequired");
            }
            if (settings.ContainsKey("active"))
            {
                question.Active = Convert.ToBoolean(settings["active"]);
                settings.Remove("active");
            }
            // An invalid colour string is kept under its key but replaced by an empty string, so
            // it is still stored as a setting, only blank.
            if (settings.ContainsKey("Color") && settings["Color"] is string && !Html.IsColorValid((string)settings["Color"]))
                settings["Color"] = String.Empty;

            // The "preLoad" key gates both action lists: "postAnswer" is read without a check and
            // must be posted alongside it, or the indexer throws KeyNotFoundException.
            if (settings.ContainsKey("preLoad"))
            {
                var actionConverter = new JsonActionConverter(context);
                IEnumerable<IQuestionAction> preloadActions = JsonConvert.DeserializeObject<IEnumerable<IQuestionPreLoadAction>>(
                                    (string)settings["preLoad"], actionConverter);

                IEnumerable<IQuestionAction> postAnswerActions = JsonConvert.DeserializeObject<IEnumerable<IQuestionPostAnswerAction>>(
                                    (string)settings["postAnswer"], actionConverter);

                // Pre-load and post-answer actions are deserialised with a converter bound to this
                // context and handed over together in one call.
                context.QuestionActions.SetQuestionActions(question, preloadActions, postAnswerActions, true);
                settings.Remove("preLoad");
                settings.Remove("postAnswer");
            }

            // As with actions, "skipLogic" gates the block and "askLogic" is read unchecked, so
            // both keys must be present.
            if (settings.ContainsKey("skipLogic"))
            {
                var skipConverter = new JsonSkipLogicConverter(context);
                var askLogic = JsonConvert.DeserializeObject<ISkipLogic>(
                                    (string)settings["askLogic"], skipConverter);

                // Makes sure the question has an ask-logic object before it is filled; if the
                // posted logic is not empty and none exists, it is created and saved first.
                EnsureLogicCreated(context, question, askLogic, question.AskQuestionLogic,
                    (q) => { context.Questions.CreateAskLogic(q); },
                    (q, a) => { context.SkipLogics.AddQuestionAskLogicChangeLog(q, a); });

                // question.AskQuestionLogic is read again here, after EnsureLogicCreated has
                // returned, so it reflects anything created during that call rather than the value
                // passed in above.
                context.SkipLogics.SetSkipLogic(question.AskQuestionLogic, askLogic, typeof(IQuestionAskLogic), question.Name);

                settings.Remove("askLogic");

                var skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(
                                    (string)settings["skipLogic"], skipConverter);
                EnsureLogicCreated(context, question, skipLogic, question.SkipQuestionLogic,
                    (q) => { context.Questions.CreateSkipLogic(q); },
                    (q, s) => { context.SkipLogics.AddQuestionSkipLogicChangeLog(q, s); });

                context.SkipLogics.SetSkipLogic(question.SkipQuestionLogic, skipLogic, typeof(ISkipQuestionLogic), question.Name);

                settings.Remove("skipLogic");
            }

            // Edit logic is only dropped from the settings so that it is never stored as a generic
            // setting.
            if (settings.ContainsKey("editLogic"))
            {
                settings.Remove("editLogic");
            }

            // Choices and choice lists are removed unconditionally; they are never written as
            // generic settings by this method.
            settings.Remove("choices");
            settings.Remove("choiceLists");

            SetSettings(context, question, settings);
            SetTranslatableSettings(context, question, language, translatableSettings);

            // Indexed properties and references are deleted and then rebuilt from the updated
            // question, so stale entries from the old name or text do not remain.
            context.Questions.DeleteIndex(question);

            using (QuestionIndexer indexer = new QuestionIndexer(context))
            {
                indexer.CreateIndexedQuestionProperties(question);
            }

            context.Questions.DeleteReferences(question);

            using (QuestionReferencesIndexer questionReferencesIndexer = new QuestionReferencesIndexer(context))
            {
                questionReferencesIndexer.CreateIndexedQuestionReferences(question);
            }
            // Limits are checked after every change is applied but before the first SaveChanges,
            // so a licence violation throws before these changes are saved.
            ValidateLimits(question);
            context.SaveChanges();
            // Variable positions are renumbered only after the first save, and a second save
            // stores the new positions.
            this.UpdateVariablesPosition(question);

            context.SaveChanges();
        }

        /// <summary>
        /// Base behaviour just assigns the name; the uniqueness check has already been done in
        /// UpdateQuestion.
        /// </summary>
        protected virtual void ChangeQuestionName(IQuestionnaireContext context, IQuestion question, string newName)
        {
            question.Name = newName;
        }

        /// <summary>
        /// Each limit is skipped when its counter is unlimited. Example: a max of 5 actions with 3
        /// pre-load and 3 post-answer actions gives 6 &gt; 5 and throws OutOfLicenseException.
        /// </summary>
        protected virtual void ValidateLimits(IQuestion question)
        {
            if (licenseFacade != null)
            {
                CounterValue maxVariables = licenseFacade.GetMaxValue(LicenseCounterType.MaxQuestionVariables);
                CounterValue maxChoices = licenseFacade.GetMaxValue(LicenseCounterType.MaxQuestionChoices);
                CounterValue maxActions = licenseFacade.GetMaxValue(LicenseCounterType.MaxQuestionActions);

                if (!maxVariables.IsUnlimited && question.Variables.Count() > maxVariables.Value)
                {
                    throw new OutOfLicenseException(LicenseCounterType.MaxQuestionVariables, maxVariables.Value);
                }
                // The choice limit applies per variable: one variable with too many choices is
                // enough to throw, and variables without a list or choices are ignored.
                if (!maxChoices.IsUnlimited &&
                    question.Variables.Any(v => v.ChoiceList != null && v.ChoiceList.Choices != null && v.ChoiceList.Choices.Count() > maxChoices.Value))
                {
                    throw new OutOfLicenseException(LicenseCounterType.MaxQuestionChoices, maxChoices.Value);
                }
                if (!maxActions.IsUnlimited && question.PostAnswerActions.Count() + question.PreLoadActions.Count() > maxActions.Value)
                {
                    throw new OutOfLicenseException(LicenseCounterType.MaxQuestionActions, maxActions.Value);
                }
            }
        }

        /// <summary>
        /// Each remaining entry is passed on as object, so SetSetting&lt;T&gt; runs with T =
        /// object; unlike translatable settings, these values are not HTML-decoded.
        /// </summary>
        protected IEnumerable<IQuestionSetting> SetSettings(IQuestionnaireContext _context, IQuestion _question, IDictionary<string, object> _settings)
        {
            ICollection<IQuestionSetting> _addedObjects = new LinkedList<IQuestionSetting>();
            foreach (KeyValuePair<string, object> _kv in _settings)
            {
                _addedObjects.Add(this.SetSetting(_context, _question, _kv.Key, _kv.Value));
            }

            return _addedObjects;
        }

        /// <summary>
        /// Overload for list-valued settings; the context stores the whole sequence under one name.
        /// </summary>
        protected virtual IEnumerable<IQuestionSetting> SetSettings<T>(IQuestionnaireContext _context, IQuestion _question, string _name, IEnumerable<T> _value)
        {
            return _context.Questions.SetSettings(_question, _name, _value);
        }


        protected virtual IQuestionSetting SetSetting<T>(IQuestionnaireContext _context, IQuestion _question, string _name, T _value)
        {
            return _context.Questions.SetSetting(_question, _name, _value);
        }

        /// <summary>
        /// Only string values are HTML-decoded; numbers, booleans and other objects pass through
        /// unchanged.
        /// </summary>
        private object GetDecodedSettingValue(KeyValuePair<string, object> entry)
        {
            if (entry.Value is string)
            {
                return HttpUtility.HtmlDecode(Convert.ToString(entry.Value));
            }

            return entry.Value;
        }

        /// <summary>
        /// Every entry is decoded and stored for the given language, and the results are returned
        /// in input order.
        /// </summary>
        protected virtual IEnumerable<ITranslatableQuestionSetting> SetTranslatableSettings(IQuestionnaireContext context, IQuestion question, String language, IDictionary<string, object> translatableSettings)
        {
            ICollection<ITranslatableQuestionSetting> _addedObjects = new LinkedList<ITranslatableQuestionSetting>();
            foreach (KeyValuePair<string, object> entry in translatableSettings)
            {
                _addedObjects.Add(this.SetTranslatableSetting(context, question, language, entry.Key, GetDecodedSettingValue(entry)));
            }

            return _addedObjects;
        }

        protected virtual IEnumerable<ITranslatableQuestionSetting> SetTranslatableSettings<T>(IQuestionnaireContext _context, IQuestion _question, String _language, string _name, IEnumerable<T> _value)
        {
            return _context.Questions.SetTranslatableSettings(_question, _language, _name, _value);
        }

        protected virtual ITranslatableQuestionSetting SetTranslatableSetting<T>(IQuestionnaireContext _context, IQuestion _question, String _language, string _name, T _value)
        {
            return _context.Questions.SetTranslatableSetting(_question, _language, _name, _value);
        }

        /// <summary>
        /// Each entry goes to SetVariableSetting after decoding, so the translatable path receives
        /// decoded text.
        /// </summary>
        protected void SetVariableSettings(IQuestionnaireContext context, IVariable variable, String language, IDictionary<string, object> settings)
        {
            foreach (KeyValuePair<string, object> entry in settings)
            {
                this.SetVariableSetting(context, variable, language, entry.Key, GetDecodedSettingValue(entry));
            }
        }

        /// <summary>
        /// Names with no setting definition are skipped without error. Translatable settings are
        /// stored as value.ToString() for the language, and all others keep their typed value.
        /// </summary>
        protected virtual void SetVariableSetting<T>(IQuestionnaireContext context, IVariable variable, String language, string name, T value)
        {
            IVariableSettingDefinition settingDefinition = context.Variables.GetSettingDefinition(name);

            if (settingDefinition != null)
            {
                if (settingDefinition.Translatable == true)
                {
                    context.Variables.SetTranslatableSetting(variable, language, name, value.ToString());
                }
                else
                {
                    context.Variables.SetSetting(variable, name, value);
                }
            }
        }

        /// <summary>
        /// Numbers variables from 1 in one pass: compute variables of pre-load actions, then the
        /// question's own non-computed variables, then compute variables of post-answer actions.
        /// Example: one pre-load compute variable, two normal variables and one post-answer compute
        /// variable get positions 1, 2, 3 and 4.
        /// </summary>
        protected virtual void UpdateVariablesPosition(IQuestion question)
        {
            int position = 1;

            SetVariableActionPositions(question, question.PreLoadActions, ref position);
            SetQuestionVariablePosition(question, ref position);
            SetVariableActionPositions(question, question.PostAnswerActions, ref position);
        }

        private void SetVariableActionPositions(IQuestion question, IEnumerable<IQuestionAction> actions, ref int position)
        {
            // Only actions with ActionType 1 are used, in order of their Position; each one names
            // its target variable through the ComputeVariableProperties.Variable property.
            foreach (IQuestionAction action in actions.Where(action => (action.ActionType == 1)).OrderBy(action => action.Position))
            {
                string computeVariableName = action.GetPropertyValue(ComputeVariableProperties.Variable);
                // The variable is matched by name ignoring case, and the shared counter advances
                // once for each action used.
                question.Variables.FirstOrDefault(variable => variable.Name.Equals(computeVariableName, StringComparison.InvariantCultureIgnoreCase)).Position = position++;
            }
        }

        protected virtual void SetQuestionVariablePosition(IQuestion question, ref int position)
        {
            // Computed variables are left out here because the action passes number them; the rest
            // keep the order in which question.Variables yields them.
            foreach (IVariable variable in question.Variables.Where(variable => variable.VariableTypeEnum != VariableType.Computed))
            {
                variable.Position = position++;
            }
        }

        /// <summary>
        /// A null variable is a no-op. Otherwise the PII variable list of the survey option for the
        /// current questionnaire version is a plain string, and every occurrence of the old name in
        /// it is replaced with the new name.
        /// </summary>
        public void UpdatePIIVariableName(IQuestionnaireContext context, IVariable variable, String newVariableName)
        {
            if (variable != null)
            {
                var surveyOption = context.Questionnaire.Versions
                                                .Where(x => x.Version == context.Questionnaire.Version)
                                                .Select(q => q.SurveyOption)
                                                .FirstOrDefault();
                if (surveyOption.PIIVariables != null && surveyOption.PIIVariables.IndexOf(variable.Name) > -1)
                {
                    surveyOption.PIIVariables = surveyOption.PIIVariables.Replace(variable.Name, newVariableName);
                }
            }
        }

        /// <summary>
        /// Applies the rows edited in a choice list table: deleted rows leave the list, rows without
        /// an id are added, edited rows take the posted values. Codes stay unique in the list; the
        /// name is given in the duplicate-code message when nameInMessage is set (drill-down columns).
        /// </summary>
        protected virtual void SetChoiceListChoices(IQuestionnaireContext context, string name, bool nameInMessage, string language, IChoiceList choiceList, IEnumerable<ChoiceDTO> choices)
        {
            // Nothing happens when either the list or the posted rows are missing.
            if (choiceList == null || choices == null)
                return;

            // Only rows that are marked deleted and carry an id are deleted; a deleted row with Id
            // 0 was never stored and is simply ignored.
            foreach (ChoiceDTO dto in choices.Where(x => x.Deleted && x.Id != 0))
            {
                IChoice deleted = context.ChoiceLists.GetChoiceById(choiceList, dto.Id);
                if (deleted != null)
                    context.ChoiceLists.DeleteChoice(deleted);
            }

            // Codes to check are the stored choices not touched by any posted row with that id,
            // plus the codes of every posted row that is not deleted; empty codes are left out.
            // Example: stored "A" (id 1) and "B" (id 2) with row id 2 edited to "a" give "A" and
            // "a", one distinct value out of two, so this throws.
            IEnumerable<string> codes = choiceList.Choices.Where(x => !choices.Any(d => d.Deleted && d.Id == x.Id) && !choices.Any(d => d.Id != 0 && d.Id == x.Id))
                .Select(x => x.Value)
                .Concat(choices.Where(x => !x.Deleted).Select(x => x.Code))
                .Where(x => !String.IsNullOrEmpty(x));
            // The query is lazy and is enumerated twice; comparison ignores case, so "Yes" and
            // "yes" count as duplicates.
            if (codes.Distinct(StringComparer.InvariantCultureIgnoreCase).Count() != codes.Count())
            {
                throw new ApplicationException(nameInMessage ? String.Format(Resources.ErrorMessages.ChoiceCodeDuplicateIn, name) : Resources.ErrorMessages.ChoiceCodeDuplicate);
            }

            // Rows with Id 0 are new and added at their posted position; edited rows are looked up
            // by id, and rows neither new nor edited are left as stored.
            foreach (ChoiceDTO dto in choices.Where(x => !x.Deleted && (x.Id == 0 || x.Edited)))
            {
                IChoice choice = dto.Id == 0 ? choiceList.AddChoice(dto.Code, dto.Position) : context.ChoiceLists.GetChoiceById(choiceList, dto.Id);
                // An id that no longer matches a choice in this list is skipped rather than
                // treated as an error.
                if (choice == null)
                    continue;

                choice.Value = dto.Code;
                choice.ParentValue = dto.ParentValue;
                choice.Visible = dto.Visible;
                choice.Fixed = dto.Fixed;
                choice.Default = dto.Default;
                choice.Exclusive = dto.Exclusive;
                choice.OpenEndType = dto.OpenEndType;
                choice.OpenEndWidth = dto.OpenEndWidth;
                choice.OpenEndHeight = dto.OpenEndHeight;
                choice.OpenEndSize = dto.OpenEndSize;
                choice.OpenEndLines = dto.OpenEndLines;
                choice.OpenEndMaxLength = dto.OpenEndMaxLength;
                choice.OpenEndMinLength = dto.OpenEndMinLength;
                choice.OpenEndDisplayWhenSelected = dto.OpenEndDisplayWhenSelected;
                choice.EnforceOpenEnd = dto.EnforceOpenEnd;
                // A missing text is stored as an empty string for the language, not left
                // unchanged.
                choice.SetText(language, HttpUtility.HtmlDecode(dto.Text ?? string.Empty));
                foreach (ChoiceSettingDTO setting in dto.Settings)
                    choice.SetSetting(setting.Name, setting.Value);
                foreach (ChoiceTranslatableSettingDTO setting in dto.TranslatableSettings)
                    choice.SetTranslatableSetting(setting.Language, setting.Name, setting.Value);
            }
        }

        /// <summary>
        /// Replaces a variable's choices with the posted set. An empty or null set detaches the
        /// list, and otherwise choices are added, updated or deleted to match, after which
        /// MaxMention and HasOpenEnd are recomputed for every variable sharing the list.
        /// </summary>
        protected virtual void SetVariableChoices(IQuestionnaireContext context, String language, IVariable variable, IEnumerable<IChoice> choices)
        {
            int _subCount = 0;
            bool _hasOpenEnd = false;
            bool _isNewChoiceList = false;
            IChoiceList previousChoiceList = null;

            // For AutoComplete, the InvalidAsOpenEnd question setting alone is enough to turn open
            // ends on.
            if (variable.Question.Type.Name == "AutoComplete")
                _hasOpenEnd = variable.Question.GetSetting<bool>("InvalidAsOpenEnd");

            if (choices == null || choices.Count() == 0)
            {
                //if we need to remove the existing choicelist
                previousChoiceList = variable.ChoiceList;
                variable.ChoiceList = null;
                // Variables of the same question are not counted, so the list is deleted only when
                // no other question's variable still uses it.
                if (previousChoiceList != null && previousChoiceList.Variables.Where(v => v.QuestionId != variable.QuestionId).Count() == 0)
                {
                    //if we are in a shared choicelist and this is the last variable using this choicelist, obsolete the choicelist object.
                    context.ChoiceLists.Delete(previousChoiceList);
                }
            }
            else
            {
                // Compares distinct non-empty values, ignoring case, with the count of non-empty
                // values. Example: "1", "2", "2" gives 2 against 3 and throws, and DrillDown
                // questions name the variable in the message.
                if (choices.Select(x => x.Value).Distinct(StringComparer.InvariantCultureIgnoreCase).Where(x => !String.IsNullOrEmpty(x)).Count() != choices.Where(x => !String.IsNullOrEmpty(x.Value)).Count())
                {
                    throw new ApplicationException((variable.Question.Type.Name == "DrillDown") ? String.Format(Resources.ErrorMessages.ChoiceCodeDuplicateIn, variable.Name) : Resources.ErrorMessages.ChoiceCodeDuplicate);
                }
                if ((variable.ChoiceList == null))
                {
                    variable.ChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                    _isNewChoiceList = true;
                }
                
                int choicePosition = 1;
                var existingIds = new List<int>();

                foreach (var choice in choices)
                {
                    IChoice _uiChoice = null;
                    // On a freshly created list every posted choice is added, even one with an id,
                    // since that id belongs to a different list.
                    if (choice.Id == 0 || _isNewChoiceList)
                    {
                        _uiChoice = variable.ChoiceList.AddChoice(choice.Value, choicePosition);
                    }
                    else
                    {
                        // An id not found in this list leaves _uiChoice null, so the choice is
                        // skipped, but its id still protects it from deletion below.
                        _uiChoice = context.ChoiceLists.GetChoiceById(variable.ChoiceList, choice.Id);
                    }

                    if (_uiChoice != null)
                    {
                        _uiChoice.Value = choice.Value;
                        _uiChoice.ParentValue = choice.ParentValue;
                        _uiChoice.Available = choice.Available;
                        _uiChoice.Visible = choice.Visible;
                        _uiChoice.OpenEnd = choice.OpenEnd;
                        _uiChoice.OpenEndWidth = choice.OpenEndWidth;
                        _uiChoice.OpenEndHeight = choice.OpenEndHeight;
                        _uiChoice.OpenEndSize = choice.OpenEndSize;
                        _uiChoice.OpenEndLines = choice.OpenEndLines;
                        _uiChoice.OpenEndMaxLength = choice.OpenEndMaxLength;
                        _uiChoice.OpenEndMinLength = choice.OpenEndMinLength;
                        _uiChoice.OpenEndDisplayWhenSelected = choice.OpenEndDisplayWhenSelected;
                        _uiChoice.EnforceOpenEnd = choice.EnforceOpenEnd;
                        _uiChoice.Default = choice.Default;
                        _uiChoice.Fixed = choice.Fixed;
                        _uiChoice.Exclusive = choice.Exclusive;


                        if (choice.SkipLogic != null)
                        {
                            // A stored logic with a different id is removed, its conditions first,
                            // before the posted one is attached.
                            if (_uiChoice.SkipLogic != null && _uiChoice.SkipLogic.Id != choice.SkipLogic.Id)
                            {
                                foreach (var cond in _uiChoice.SkipLogic.SkipLogicConditions.ToArray())
                                {
                                    context.SkipLogics.DeleteSkipLogicCondition(cond.Id);
                                }
                                context.SkipLogics.Delete(_uiChoice.SkipLogic);
                            }
                            // Empty posted logic is not attached, so sending empty logic only
                            // removes a logic whose id differs.
                            if (IsNotEmptyLogic(choice.SkipLogic))
                            {
                                _uiChoice.SkipLogic = choice.SkipLogic;
                                foreach (var cond in _uiChoice.SkipLogic.SkipLogicConditions.ToArray())
                                {
                                    // Each condition's Id is set to 0 before the logic is stamped
                                    // with this questionnaire, so no id from the posted data is
                                    // kept.
                                    cond.Id = 0;
                                }
                                _uiChoice.SkipLogic.QuestionnaireId = context.QuestionnaireId;
                            }
                        }
                        if (choice.DisplayLogic != null)
                        {
                            if (_uiChoice.DisplayLogic != null && _uiChoice.DisplayLogic.Id != choice.DisplayLogic.Id)
                            {
                                foreach (var cond in _uiChoice.DisplayLogic.SkipLogicConditions.ToArray())
                                {
                                    context.SkipLogics.DeleteSkipLogicCondition(cond.Id);
                                }
                                context.SkipLogics.Delete(_uiChoice.DisplayLogic);
                            }
                            if (IsNotEmptyLogic(choice.DisplayLogic))
                            {
                                _uiChoice.DisplayLogic = choice.DisplayLogic;
                                foreach (var cond in _uiChoice.DisplayLogic.SkipLogicConditions.ToArray())
                                {
                                    cond.Id = 0;
                                }
                                _uiChoice.DisplayLogic.QuestionnaireId = context.QuestionnaireId;
                            }
                        }
                        
                        _uiChoice.SetText(language, HttpUtility.HtmlDecode(choice.GetText(language) ?? string.Empty));

                        // Once any choice has an open end the flag stays true for the rest of the
                        // loop.
                        if (_hasOpenEnd == false && _uiChoice.OpenEnd != OpenEndType.None)
                        {
                            _hasOpenEnd = true;
                        }

                        foreach (var setting in choice.ChoiceSettings)
                        {
                            // Invalid colour values are blanked on the posted setting before it is
                            // copied to the choice.
                            if (setting.Name == "Color" && !Html.IsColorValid(setting.Value))
                                setting.Value = String.Empty;
                            _uiChoice.SetSetting(setting.Name, setting.Value);
                        }

                        foreach (ITranslatableChoiceSetting setting in choice.TranslatableChoiceSettings)
                        {
                            _uiChoice.SetTranslatableSetting(setting.Language, setting.Name, setting.Text);
                        }

                        _uiChoice.Position = choicePosition;
                    }

                    // Ids are collected whether or not the choice was found, and positions advance
                    // even for skipped choices.
                    if (choice.Id != 0)
                    {
                        existingIds.Add(choice.Id);
                    }

                    choicePosition++;

                    // Exclusive choices do not count toward the number of mentions. Example: five
                    // choices with one exclusive give _subCount 4.
                    if (_uiChoice != null && !_uiChoice.Exclusive)
                    {
                        ++_subCount;
                    }
                }

                // Stored choices whose id was not posted are deleted; choices with Id 0 are never
                // deleted here. ToList is taken first because deleting may change the collection
                // being looped over.
                foreach (var delChoice in variable.ChoiceList.Choices.Where(x => x.Id != 0 && !existingIds.Contains(x.Id)).ToList())
                {
                    context.ChoiceLists.DeleteChoice(context.Questions.GetChoiceById(delChoice.Id));
                }
            }

            // In the empty branch the list was set to null above, so recalculation only runs when
            // the variable keeps a list.
            if (variable.ChoiceList != null && variable.ChoiceList.Variables != null)
            {
                foreach (IVariable _variable in variable.ChoiceList.Variables.ToArray())
                {
                    // Single-mention variables, and lists with no non-exclusive choice, get
                    // MaxMention 1; otherwise it is the count of non-exclusive choices, applied to
                    // every variable on the list, including other questions' variables.
                    _variable.MaxMention = this.IsSingleMentionQuestion(_variable) || _subCount == 0 ? 1 : _subCount;
                    // OpenEndAnswer variables always get HasOpenEnd; others only when an open end
                    // was found and the context allows one for that variable.
                    _variable.HasOpenEnd = _variable.Question.Type.Name == "OpenEndAnswer" || (_hasOpenEnd && context.Variables.CanHaveOpenEnd(_variable));
                }
            }
        }

        /// <summary>
        /// Exit and Comment variables, and the listed question types, accept only one answer,
        /// whatever the number of choices.
        /// </summary>
        private bool IsSingleMentionQuestion(IVariable variable)
        {
            return variable.VariableTypeEnum == VariableType.Exit ||
                   variable.VariableTypeEnum == VariableType.Comment ||
                   variable.Question.Type.Name.Equals("Slider") ||
                   variable.Question.Type.Name.Equals("RadioButton") ||
                   variable.Question.Type.Name.Equals("DropDownList") ||
                   variable.Question.Type.Name.Equals("CardSort") ||
                   variable.Question.Type.Name.Equals("Carrousel") ||
                   variable.Question.Type.Name.Equals("ImageAreaEvaluator") ||
                   variable.Question.Type.Name.Equals("AutoComplete");
        }

        protected virtual void SetSharedChoiceList(IQuestionnaireContext _context, IVariable _variable, string _sharedChoiceList)
        {
            // A value that is not an integer is ignored; "0" clears ChoiceListId and returns
            // without touching MaxMention or the old list.
            if (int.TryParse(_sharedChoiceList, out int _sharedListId))
            {
                if (_sharedListId == 0)
                {
                    _variable.ChoiceListId = null;
                    return;
                }
                var _newSharedList = _context.ChoiceLists.GetById(_sharedListId);
                if (_newSharedList != null)
                {
                    IChoiceList _oldSharedList = _variable.ChoiceList;

                    //calculate the Mention Count
                    int _subCount = _newSharedList.Choices.Count(x => !x.Exclusive);


                    _variable.ChoiceListId = _newSharedList.Id;
                    _variable.ChoiceList = _newSharedList;
                    _variable.MaxMention = this.IsSingleMentionQuestion(_variable) || _subCount == 0 ? 1 : _subCount;

                    // The old list is read again from the context, and it is saved and then
                    // deleted only if no variable uses it any more.
                    if (_oldSharedList != null && _context.ChoiceLists.GetById(_oldSharedList.Id).Variables.Count() == 0)
                    {
                        _context.SaveChanges();
                        _context.ChoiceLists.Delete(_oldSharedList.Id);
                    }
                }
            }
        }

        /// <summary>
        /// The destination is the value passed in before any creation, so callers must read the
        /// question's logic again afterwards. The change log is added whenever a source exists,
        /// even an empty one.
        /// </summary>
        private void EnsureLogicCreated(IQuestionnaireContext context, IQuestion question,
            ISkipLogic source, ISkipLogic destination, Action<IQuestion> createLogic, Action<IQuestion, ISkipLogic> addChangeLog)
        {
            if (IsNotEmptyLogic(source) && destination == null)
            {
                createLogic(question);
                // Saved immediately after creation, before the caller fills the logic in.
                context.SaveChanges();
            }
            if (source != null)
                addChangeLog(question, source);
        }

        /// <summary>
        /// A logic counts as non-empty when it uses the expression syntax or has at least one
        /// condition; null is always empty.
        /// </summary>
        private bool IsNotEmptyLogic(ISkipLogic logic)
        {
            return logic != null &&
                    (logic.SkipLogicSyntaxType == SkipLogicSyntaxType.LogicExpression ||
                     logic.SkipLogicConditions.Count() > 0);
        }
        /// <summary>
        /// A question type without checks of its own reports nothing.
        /// </summary>
        public virtual IEnumerable<LogEntry> ValidateQuestion(IQuestion question)
        {
            return Enumerable.Empty<LogEntry>();
        }

        /// <summary>
        /// Returns the default provider unchanged; derived managers override this to supply their
        /// own.
        /// </summary>
        public virtual IControlDataProvider GetDataProvider(IControlDataProvider _defaultProvider)
        {
            return _defaultProvider;
        }
    }
}
