using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Reflection;
using System.Linq.Expressions;
using Evsano.API.Enums;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using Evsano.API.Utilities;
using Evsano.API.Exceptions;
using NLog;
using Evsano.API.Exceptions.SurveyEngine;

namespace Evsano.API
{
    /// <summary>
    /// Helper class that simplifies access to questions/variable's specifics by tertiary layer controls(renderers). 
    /// </summary>
    public class DefaultControlDataProvider : IControlDataProvider, ISettingProvider, IChoiceProvider, IHasQuestion
    {
        /// <summary>
        /// Renders without a theme and without a logic provider, so the theme-based flags below
        /// fall back to true and Logic stays null.
        /// </summary>
        public DefaultControlDataProvider(IQuestion question, String defaultLanguage)
            : this(question, (ITheme)null, defaultLanguage)
        {
        }

        /// <summary>
        /// The default language also serves as the render language, so none of the translation
        /// fallbacks in this class make a second lookup.
        /// </summary>
        public DefaultControlDataProvider(IQuestion question, ITheme theme, String defaultLanguage)
            : this(question, (ILogicProvider)null, theme, defaultLanguage, defaultLanguage)
        {
        }

        public DefaultControlDataProvider(IQuestion question, ILogicProvider logic, ITheme theme, String defaultLanguage, String language)
        {
            Language = language;
            Question = question;
            Logic = logic;
            DefaultLanguage = defaultLanguage;
            this.theme = theme;
            // Set to true on every construction path. The setter is the only way to change it
            // afterwards.
            IsLogicEvaluationExecutedServerSide = true;
        }

        /// <summary>
        /// Language used for rendering purpose.
        /// </summary>
        public virtual String Language { get; set; }

        /// <summary>
        /// Language used for default rendering purpose.
        /// </summary>
        protected String DefaultLanguage { get; set; }

        /// <summary>
        /// Flag indicates if a question is server side skipped.  
        /// </summary>
        public bool IsServerSideSkipped { get; set; }

        public bool IsLogicEvaluationExecutedServerSide { get; set; }

        /// <summary>
        /// Question object used for rendering.
        /// </summary>
        public IQuestion Question
        {
            get;
            set;
        }

        /// <summary>
        /// Current logic provider, used to apply and retrieve logic information.
        /// </summary>
        public ILogicProvider Logic
        {
            get;
            private set;
        }

        public ITimeZoneProvider TimeZoneProvider
        {
            get;
            set;
        }

        /// <summary>
        /// Value of the actual Id in database for this question.
        /// </summary>
        public Int32 GetQuestionId()
        {
            return Question.Id;
        }

        /// <summary>
        /// Returns the unique name of this question used for scripting as well as for export as column name for data exports.
        /// </summary>
        public String GetQuestionName()
        {
            return Question.Name;
        }

        /// <summary>
        /// A null theme means no explicit theme. GetThemeText then falls back to the
        /// questionnaire's theme, and GetThemeProperty returns null.
        /// </summary>
        private ITheme theme = null;

        /// <summary>
        /// When there is no theme, the question name is rendered by default.
        /// </summary>
        public Boolean IsQuestionNameRendered => theme == null ? true : theme.QuestionNameVisible;

        public Boolean IsQuestionLabelRendered => theme == null ? true : theme.QuestionLabelVisible;


        /// <summary>
        /// Question's type object.
        /// </summary>
        public virtual IQuestionType GetQuestionType()
        {
            return Question.Type;
        }

        /// <summary>
        /// Question's style object.
        /// </summary>
        public virtual IBaseQuestionTypeStyle GetQuestionStyle(Int32 styleId)
        {
            // Returns null when the type has no styles or no style matches the id. Callers must
            // handle null.
            IBaseQuestionTypeStyle result = null;
            if (Question.Type.QuestionTypeStyles != null && Question.Type.QuestionTypeStyles.Count() > 0)
            {
                result = Question.Type.QuestionTypeStyles.FirstOrDefault(x => x.Id == styleId);
            }

            return result;
        }

        /// <summary>
        /// The name of the question's type. Used for scripting and rendering(in case of universal renderer/controls) as well as for data export options.
        /// </summary>
        public virtual String GetQuestionTypeName()
        {
            return GetQuestionType().Name;
        }

        #region ISettingProvider Members

        /// <summary>
        /// Gets question's setting given its name.
        /// </summary>
        /// <remarks>
        /// If that setting has a value that references a variable until question type is passed and that referenced variable 
        /// is answered, the value of that variable setting is returned otherwise the default variable setting(that has no reference) is returned.
        /// </remarks>
        /// <param name="_name">Setting's name.</param>
        /// <returns>Value of the setting.</returns>
        /// <typeparam name="T">Type of setting's value.</typeparam>
        public virtual T GetSetting<T>(String _name)
        {
            // Any failure in reading or converting the setting, including a bad cast to T, is
            // rethrown as InvalidQuestionSettingValueException with the setting name and requested
            // type. The inner exception is not kept.
            try
            {
                return Question.GetSetting<T>(_name);
            }
            catch
            {
                throw new InvalidQuestionSettingValueException(_name, typeof(T));
            }
        }

        /// <summary>
        /// It returns the unscripted(non-recalled) value of a given setting. (will not work with options) 
        /// </summary>
        public string GetSettingValueWithoutRecall(string name)
        {
            // Only the first matching setting is read. If there is none, the result is an empty
            // string rather than null.
            var setting = GetQuestionSettings(name).FirstOrDefault();

            if (setting != null)
            {
                return setting.Value;
            }

            return String.Empty;
        }

        public T GetSetting<T>(String name, IVariable variable)
        {
            // The question-level value takes priority. The variable's value is used only when the
            // question's value is null. For a non-nullable value type T the result is never null,
            // so the variable is never consulted.
            T result = GetSetting<T>(name);
            if (result == null)
            {
                result = variable.GetSetting<T>(name);
            }

            return result;
        }

        /// <summary>
        /// Gets a question setting as for the GetSetting() method. In addition, it allows to access options without specifying the content name. 
        /// In other words, given settingName, it fetches the options of all the existing questions referenced by a particular setting. 
        /// Retrieved items are sorted by the option content ascending order.
        /// </summary>
        /// <param name="_name">Setting's name.</param>
        /// <returns>Object's enumerator.</returns>
        /// <typeparam name="T">Item's type.</typeparam>
        public virtual IEnumerable<T> GetSettings<T>(String _name)
        {
            return Question.GetSettings<T>(_name);
        }

        #endregion

        #region ITranslatableSettingProvider Members

        /// <summary>
        /// Gets a question translatable setting value for the language currently selected. If the setting is not 
        /// translated for that language, default language text will be returned.
        /// </summary>
        /// <param name="name">Setting's name.</param>
        /// <returns>Setting's value or null if not exists.</returns>
        /// <typeparam name="T">Value's type</typeparam>
        public virtual T GetTranslatableSetting<T>(String name)
        {
            T result = Question.GetTranslatableSetting<T>(Language, name);
            // The fallback happens only on null. An empty string counts as a translation and is
            // returned as it is.
            if (result == null && Language != DefaultLanguage)
            {
                result = Question.GetTranslatableSetting<T>(DefaultLanguage, name);
            }
            return result;
        }

        /// <summary>
        /// Gets a question translatable setting value for the language currently selected. In addition, it allows to access options without specifying the content name.
        /// </summary>
        /// <param name="_name">Setting's name.</param>
        /// <returns>Object's enumerator.</returns>
        /// <typeparam name="T">Type of item's content.</typeparam>
        public virtual IEnumerable<T> GetTranslatableSettings<T>(String _name)
        {
            // Unlike GetTranslatableSetting, this has no fallback to the default language. An
            // untranslated setting gives whatever the question returns for Language.
            return Question.GetTranslatableSettings<T>(Language, _name);
        }

        /// <summary>
        /// Gets question's settings given the setting's name.
        /// </summary>
        /// <param name="_name">Setting's name.</param>
        public virtual IEnumerable<IQuestionSetting> GetQuestionSettings(string _name)
        {
            return Question.GetQuestionSettings(Question.Type.GetSettingDefinition(_name));
        }

        /// <summary>
        /// Gets a question translatable setting for the language currently selected. If the setting is not 
        /// translated for that language, default language text will be looked up.
        /// </summary>
        /// <param name="_name">Setting's name.</param>
        public virtual IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(string _name)
        {
            IEnumerable<ITranslatableQuestionSetting> _settings = Question.GetQuestionTranslatableSettings(Question.Type.GetSettingDefinition(_name), Language);
            // The emptiness check takes a fresh enumerator and advances it once. With a lazy
            // sequence the query runs once here and again for the caller.
            if (_settings.GetEnumerator().MoveNext() == false && DefaultLanguage != Language)
            {
                _settings = Question.GetQuestionTranslatableSettings(Question.Type.GetSettingDefinition(_name), DefaultLanguage);
            }
            return _settings;
        }

        #endregion

        #region IQuestionText

        /// <summary>
        /// Gets question's text(label) for the language currently selected. If translation for the language currently selected
        /// is not found, this method will return the question's label for the default language.
        /// </summary>
        /// <returns>The instructions relative to a given question.</returns>
        /// <remarks>Supports recalls.</remarks>
        public virtual String GetText()
        {
            String result = Question.GetText(Language);
            // Here blank or whitespace-only text also counts as missing, which is stricter than
            // the null-only checks used for the short text and choice text.
            if (String.IsNullOrWhiteSpace(result) && Language != DefaultLanguage)
            {
                result = Question.GetText(DefaultLanguage);
            }
            // Recalls are applied after the language fallback, so the default-language text also
            // goes through recall. In this class ApplyRecalls returns the text unchanged.
            return ApplyRecalls(result, RecallMode.Constant);
        }

        /// <summary>
        /// Gets question's text(label) without html tags for the language currently selected.
        /// </summary>
        /// <remarks>This should be used for rendering js variables titles for all languages</remarks>
        /// <returns>The instructions relative to a given question.</returns>
        /// <remarks>Supports recalls.</remarks>
        public virtual String GetTitle()
        {
            // Tags are stripped before HTML entities are decoded, so an encoded "&lt;b&gt;"
            // survives as a literal "<b>" in the title.
            return HttpUtility.HtmlDecode(Html.StripHtmlTagsComplete(GetText(), false, false));
        }

        /// <summary>
        /// Gets question's short text(label) for the language currently selected. If translation for the language currently selected
        /// is not found, this method will return the question's short label for the default language.
        /// </summary>
        /// <returns>The instructions relative to a given question.</returns>
        /// <remarks>Supports recalls.</remarks>
        public virtual String GetShortText()
        {
            String result = Question.GetShortText(Language);
            // Only null triggers the fallback. An empty short text in the current language is
            // kept.
            if (result == null && Language != DefaultLanguage)
            {
                result = Question.GetShortText(DefaultLanguage);
            }
            return ApplyRecalls(result, RecallMode.Constant);
        }

        #endregion

        #region IControlDataProvider Members

        /// <summary>
        /// Gets variables relative to a given question.
        /// </summary>
        /// <param name="performEliminationOnVariable">Enum that specifies how to eliminate variables</param>
        /// <param name="useForDisplayOrderCalculator">Should we take into account elimination/randomization when calculating display order</param>
        /// <returns>IEnumerable of IVariable interfaces.</returns>
        public virtual IEnumerable<IVariable> GetVariables(bool performEliminationOnVariable = false, bool useForDisplayOrderCalculator = false)
        {
            // Both flags are ignored here and every variable is returned. Derived providers can
            // apply elimination and randomization.
            return Question.Variables;
        }

        public virtual IEnumerable<Int32> GetRowsPositions()
        {
            return null;
        }

        public virtual IEnumerable<Int32> GetColumnsPositions()
        {
            return null;
        }

        public virtual String GetVariableTranslatableSetting(IVariable variable, String name)
        {
            String result = variable.GetTranslatableSetting(name, Language);
            if (result == null && Language != DefaultLanguage)
            {
                result = variable.GetTranslatableSetting(name, DefaultLanguage);
            }

            return result;
        }

        public virtual T GetVariableSetting<T>(IVariable variable, String name)
        {
            return variable.GetSetting<T>(name);
        }



        #endregion
        #region IChoiceProvider


        public virtual IEnumerable<IChoice> GetChoices(Int32 _choiceListId)
        {
            // The choice list comes from the first variable that uses the given id. Variables
            // sharing a list id share one list.
            IChoiceList _choiceList = GetVariables().Where(_variable => _variable.ChoiceListId == _choiceListId).Select(_variable => _variable.ChoiceList).FirstOrDefault();
            if (_choiceList != null)
            {
                // Choices come back sorted by Position. An unknown list id gives an empty
                // sequence, never null.
                return _choiceList.Choices.OrderBy(_choice => _choice.Position);
            }
            else
            {
                return new IChoice[] { };
            }
        }

        /// <summary>
        /// All elimination and randomization arguments are ignored here, so this equals
        /// GetChoices(choiceListId).
        /// </summary>
        public virtual IEnumerable<IChoice> GetChoices(Int32 choiceListId, string eliminateChoicesIfVariablesAnswered, string eliminateChoicesIfVariablesNotAnswered, string eliminateChoicesExcluded, byte? randomizationPattern, int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId)
        {
            return GetChoices(choiceListId);
        }

        /// <summary>
        /// Gets enabled choices from the choiceList specified for a given variable.
        /// Considering any elimination and randomization rules.
        /// </summary>
        /// <param name="variable">Variable whose choices are to be retrieved.</param>
        public virtual IEnumerable<IChoice> GetChoices(IVariable variable)
        {
            if (!variable.ChoiceListId.HasValue)
            {
                return new IChoice[] { }; //Instead of null, returning empty IEnumerable.
            }
            return GetChoices(variable.ChoiceListId.Value);
        }

        /// <summary>
        /// Gets the default choice.
        /// </summary>
        /// <returns>IChoice.</returns>
        public virtual IChoice GetDefaultChoice(Int32 choiceListId)
        {
            // The first choice, by position order, that is both marked default and visible. Null
            // if there is none.
            return GetChoices(choiceListId).FirstOrDefault(c => c.Default == true && c.Visible == true);
        }

        #endregion
        #region IChoiceSettingProvider

        public virtual String GetChoiceText(IChoice _choice)
        {
            String result = _choice.GetText(Language);
            if (result == null && Language != DefaultLanguage)
            {
                result = _choice.GetText(DefaultLanguage);
            }
            return ApplyRecalls(result, RecallMode.Constant);
        }

        /// <summary>
        /// Gets a choice's text without html tags.
        /// </summary>
        /// <param name="_choice">Choice whose text is retrieved.</param>
        /// <returns>Choice's text without html tags.</returns>
        public virtual String GetChoiceTitle(IChoice _choice, string questionType = null)
        {
            // Unlike GetTitle, entities are left encoded and the plain StripHtmlTags is used. The
            // questionType argument is not read.
            return Html.StripHtmlTags(GetChoiceText(_choice), false, false);
        }

        public virtual T GetChoiceSetting<T>(IChoice _choice, String _name)
        {
            return _choice.GetSetting<T>(_name);
        }

        public virtual String GetTranslatableChoiceSetting(IChoice choice, String name)
        {
            String result = choice.GetTranslatableSetting(name, Language);
            if (result == null && Language != DefaultLanguage)
            {
                result = choice.GetTranslatableSetting(name, DefaultLanguage);
            }
            return ApplyRecalls(result, RecallMode.Constant);
        }

        #endregion
        #region IChoiceRandomizationProvider

        /// <summary>
        /// Determines whether the choices of a question with a given variable are supposed to be randomized.
        /// Since the renderers have no knowledge of when and if the response generation logic have been executed,
        /// they have to make their own calculation on the fly. If choices are randomized, we cannot eliminate them
        /// as it would necessitate response generation logic to have been executed(unless the variable is
        /// already answered). Otherwise the eliminated choices would always appear.
        /// </summary>
        /// <param name="variable">Variable whose corresponding question choices are to be checked for randomization.</param>
        /// <returns>True if choices are randomized, false otherwise.</returns>
        public virtual bool IsChoicesRandomized(IVariable variable)
        {
            // A missing setting reads as 0, which means not randomized. Any nonzero pattern counts
            // as randomized.
            return variable.Question.GetSetting<Byte?>("RandomizationPattern").GetValueOrDefault() != 0;
        }

        #endregion
        #region IChoiceAttributeProvider

        public virtual String GetSpecialAttributeTag(IChoice _choice)
        {
            return "";
        }

        #endregion
        #region IThemeTextProvider

        public virtual ILocalizableText GetThemeText(String name)
        {
            ILocalizableText result = null;
            if (theme == null)
            {
                // Without an explicit theme, the questionnaire theme is reached through the
                // question's block. A question with no block gets null.
                if (Question.Block != null && Question.Block.Questionnaire.Theme != null)
                {
                    result = Question.Block.Questionnaire.Theme.GetThemeTextByName(name, Language, false);
                    if (result == null && Language != DefaultLanguage)
                    {
                        result = Question.Block.Questionnaire.Theme.GetThemeTextByName(name, DefaultLanguage, false);
                    }
                }
            }
            else
            {
                result = theme.GetThemeTextByName(name, Language, false);
                if (result == null && Language != DefaultLanguage)
                {
                    result = theme.GetThemeTextByName(name, DefaultLanguage, false);
                }
            }

            return result;
        }

        public virtual Object GetThemeProperty<TValue>(Expression<Func<ITheme, TValue>> selector)
        {
            PropertyInfo property;

            // The assignment inside the condition runs only when a theme exists. A selector that
            // is not a member access makes GetProperty throw InvalidOperationException.
            if (theme != null && (property = ObjectHelpers.GetProperty<ITheme, TValue>(selector)) != null)
            {
                return property.GetValue(theme);
            }

            return null;
        }

        public String GetThemePropertyValue(ThemeElementType elementType, String elementName)
        {
            // Requires a non-null theme; unlike the other theme members, there is no null guard
            // here. Name matching is ordinal and case-sensitive. Returns null when no element
            // matches.
            return theme.ThemeElementProperties
                .Where(element => element.ThemeElementType == (int)elementType && element.Name.Equals(elementName))
                .FirstOrDefault()?
                .Value;

        }
        #endregion

        #region IHasRespondent

        private IRespondent respondent;

        public virtual IRespondent CurrentRespondent
        {
            get { return respondent; }
            set { respondent = value; }
        }

        #endregion

        #region IHasDevice

        public virtual Device Device
        {
            // Always the empty device. Derived providers supply a real one.
            get { return Device.EmptyDevice; }
        }

        #endregion

        #region IHasAnswer

        public virtual Answer GetAnswer(IVariable _variable)
        {
            // There is never an answer here, so IsSoftPromptChoice treats every soft-prompt choice
            // as unanswered.
            return null;
        }

        #endregion

        #region IHasQuestion
        public virtual AnswerRequired AnswerRequired => Question.AnswerRequired;
        #endregion


        #region IHasMatrix

        public virtual Int32 CurrentMatrix
        {
            get
            {
                // Always matrix 1 here. RandomChoiceSelector passes this value when it creates
                // answers.
                return 1;
            }
        }

        #endregion

        #region IHasS2
        public virtual Boolean UseS2
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IHasJavascriptValidation

        public virtual Boolean OutputJavascriptValidations
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IFileUploadProvider

        public virtual String GetRespondentFilePath(IVariable variable)
        {
            return null;
        }

        public virtual String GetRespondentTempFilePath(IVariable variable)
        {
            return null;
        }

        public virtual String GetRespondentFileLink(IVariable variable, String fileName)
        {
            return null;
        }

        public virtual void SaveRespondentFile(IVariable variable)
        {
            return;
        }

        public virtual void DeleteRespondentFile(IVariable variable)
        {
            return;
        }

        public virtual void DeleteRespondentTempFile(IVariable variable)
        {
            return;
        }

        public virtual IFileUploadValidator GetFileUploadValidator(IVariable variable)
        {
            return null;
        }

        #endregion

        #region IErrorMessageProvider

        public virtual Boolean HasErrors()
        {
            return false;
        }

        public virtual Boolean VariableHasErrors(IVariable variable)
        {
            return false;
        }

        public virtual Int32 ErrorCount()
        {
            return 0;
        }

        public virtual IEnumerable<String> GetQuestionErrorMessages()
        {
            return new string[] { };
        }

        public virtual IEnumerable<String> GetVariableErrorMessages(IVariable _variable)
        {
            return new string[] { };
        }

        public virtual String GetDefaultErrorMessage(MessageCodeType _code)
        {
            return _code.ToString();
        }


        #endregion

        #region IListRandomizationProvider

        public virtual IEnumerable<T> Randomize<T>(IEnumerable<T> _enumerable, Evsano.API.ListRandomization.RandomizationOptions _options) where T : Evsano.API.ListRandomization.IRandomizable
        {
            return _enumerable;
        }
        #endregion

        #region IElimination

        public virtual IEnumerable<int> GetEliminationPosition(IEnumerable<string> variableNames)
        {
            return null;
        }

        #endregion

        #region SurveyEngine.ILogicExecutor
        /// <summary>
        /// Method that executes the provided getFunction function.
        /// </summary>
        public Answer ExecuteGetAnswer(Func<Answer> getFunction)
        {
            return getFunction.Invoke();
        }

        /// <summary>
        /// Method that executes the provided getFirstMention function.
        /// </summary>
        public Mention ExecuteGetFirstMention(Func<Mention> getFunction)
        {
            return getFunction.Invoke();
        }

        public virtual bool ExecuteLogic(ISkipLogic logic)
        {
            return false;
        }
        #endregion

        #region IQuestionChoiceEliminator

        public virtual bool IsSoftPromptChoice(IVariable variable, String choiceValue)
        {
            bool result = false;
            // Soft prompts apply only to Mandatory and MandatoryExceptSoftChoice questions. For
            // any other requirement the result is false.
            if (Question.AnswerRequired == AnswerRequired.Yes || Question.AnswerRequired == AnswerRequired.MandatoryExceptSoftChoice)
            {
                // a question need to be mandatory or mandatory_except_soft_choice to handle soft-Prompt
                IQuestionSetting _softPromptSetting = GetQuestionSettings("SoftPromptChoiceCode").FirstOrDefault();
                // The stored soft-prompt code is compared to the choice value, ignoring case. A
                // null stored value throws here.
                if (_softPromptSetting != null && _softPromptSetting.Value.Equals(choiceValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    Answer answer = GetAnswer(variable);
                    // Returns true when the soft choice has not yet been mentioned in the answer,
                    // meaning the prompt still needs to be shown.
                    if (answer == null || answer.GetMentionsWithValues(new string[] { choiceValue }).Any() == false)
                    {
                        return true;
                    }
                }
            }
            return result;
        }

        #endregion

        public bool RenderChoiceAsImage(string choiceType)
        {
            // GetThemeProperty returns a boxed object or null. The "as" cast to a nullable enum
            // turns null or another type into a non-match instead of throwing.
            if (choiceType == "radio" && this.GetThemeProperty(x => x.RadioButton) as ThemeButtonType? == ThemeButtonType.StyleWithImageForSelection)
            {
                return true;
            }

            if (choiceType == "checkbox" && this.GetThemeProperty(x => x.CheckBoxButton) as ThemeButtonType? == ThemeButtonType.StyleWithImageForSelection)
            {
                return true;
            }

            return false;
        }

        public ISkipLogic GetHideIfLogic(string variableName)
        {
            return null;
        }

        public virtual string RenderLanguage => Language;

        public virtual String ApplyRecalls(string _text, RecallMode _mode)
        {
            return _text;
        }
    }

    /// <summary>
    /// Helper class for a simple question setting access for scripting
    /// </summary>
    public class DefaultQuestionSettingProvider : ISettingProvider
    {
        protected IQuestion Question { get; private set; }

        public DefaultQuestionSettingProvider(IQuestion question, String language)
        {
            Question = question;
            Language = language;
        }

        #region ISettingProvider Members

        public virtual T GetSetting<T>(String name)
        {
            return Question.GetSetting<T>(name);
        }

        public virtual T GetSetting<T>(String name, IVariable variable)
        {
            T result = Question.GetSetting<T>(name);
            if (result == null)
            {
                result = variable.GetSetting<T>(name);
            }

            return result;
        }

        public virtual IEnumerable<T> GetSettings<T>(String name)
        {
            return Question.GetSettings<T>(name);
        }

        #endregion

        #region ITranslatableSettingProvider Members

        public virtual T GetTranslatableSetting<T>(String name)
        {
            return Question.GetTranslatableSetting<T>(Language, name);
        }

        public virtual IEnumerable<T> GetTranslatableSettings<T>(String name)
        {
            return Question.GetTranslatableSettings<T>(Language, name);
        }

        #endregion

        #region IVariableSettingProvider Members

        public T GetVariableSetting<T>(IVariable variable, String name)
        {
            return variable.GetSetting<T>(name);
        }

        public String GetVariableTranslatableSetting(IVariable variable, String name)
        {
            return variable.GetTranslatableSetting(name, Language);
        }

        #endregion

        public String GetSettingValueWithoutRecall(string name)
        {
            return null;
        }

        public String Language { get; set; }
    }


    /// <summary>
    /// Default Url provider for DownloadFile.ashx.
    /// </summary>
    public class DefaultUrlProvider : IUrlProvider
    {
        #region Singleton

        private DefaultUrlProvider()
        {
        }

        public static IUrlProvider Instance { get; } = new DefaultUrlProvider();

        #endregion Singleton

        public string GetRespondentFileUrl(string fileName, string fileToken)
        {
            return string.Format("DownloadFile.ashx?n={0}&t={1}", fileName, fileToken);
        }
    }

    public class SystemSettingsProvider : ISystemSettingsProvider
    {
        public Dictionary<String, String> GetLanguages()
        {
            throw new NotImplementedException();
        }

        public Dictionary<String, String> GetTimeZones()
        {
            throw new NotImplementedException();
        }
    }
}
