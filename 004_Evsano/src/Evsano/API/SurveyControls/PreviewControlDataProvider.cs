/*
 * Supplies a question's rendering data, such as texts, settings, choices and theme values,
 * straight from the question definition. Nothing behind it stores answers, resolves recalls,
 * randomizes, evaluates logic or stores respondent files. The constructor builds an ordered,
 * de-duplicated language list. Nearly every text or translatable lookup walks that list from the
 * front and returns the first non-null or non-empty result. Answer and file members, ExecuteLogic
 * and most error members return fixed values or do nothing. Choice lists are capped at 100
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.ListRandomization;
using Evsano.API.SurveyControls;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using Html = Evsano.Utilities.Html;

namespace Evsano.API.SurveyControls
{
   public class PreviewControlDataProvider : IControlDataProvider, ISettingProvider, IChoiceProvider
   {
      #region Constructor

      /// <summary>
      /// Starts as an empty array; GetQuestionErrorMessages and GetVariableErrorMessages both
      /// return whatever is assigned here, so one list serves the question and every variable.
      /// </summary>
      public IEnumerable<string> errorMessages;
      /// <summary>
      /// Optional per-language map from column name to text, used only as the last fallback for
      /// lookup-table variable texts; may be null.
      /// </summary>
      private IDictionary<string, IDictionary<string, string>> defaultTranslatableTexts;

      public string Language { get; set; }
      public IQuestion Question { get; set; }
      private const int MAX_CHOICE_LIST_SIZE = 100;
      /// <summary>
      /// Ordered lookup chain of languages; every fallback loop tries entries from index 0 upward.
      /// </summary>
      private IList<string> languages;

      /// <summary>
      /// Passes the requested language as the default too; the de-duplication in the main
      /// constructor collapses the two into one entry.
      /// </summary>
      public PreviewControlDataProvider(IQuestion question, string language) : this(question, language, language) { }

      public PreviewControlDataProvider(IQuestion question, string language, string defaultLanguage, IDictionary<string, IDictionary<string, string>> translatableTexts = null)
      {
         Question = question;
         Language = language;
         errorMessages = new string[] { };
         defaultTranslatableTexts = translatableTexts;
         // The default language goes first, so lookups prefer it over the requested language when
         // both have a value. Example: language "fr", default "en" and questionnaire default "de"
         // give ["en", "fr", "de"]; if the questionnaire default were "en", Distinct keeps only
         // the first "en", giving ["en", "fr"].
         languages = new List<string> { defaultLanguage, language };
         // The third candidate is the questionnaire's default language when the question sits in a
         // questionnaire, otherwise the language of the first stored text, if there is one.
         if (question.Block != null && question.Block.Questionnaire != null)
         {
            languages.Add(question.Block.Questionnaire.SurveyOption.DefaultLanguage);
         }
         else if (question.Texts != null)
         {
            languages.Add(question.Texts.Select(t => t.Language).FirstOrDefault());
         }
         // Blank entries, such as a null from FirstOrDefault on empty texts, are dropped, and
         // Distinct keeps first occurrences so priority order holds. The do-while lookups read
         // languages[0] before checking the count, so at least one non-blank language must remain.
         languages = languages.Where(lang => !string.IsNullOrWhiteSpace(lang)).Distinct().ToList();
      }

      #endregion

      #region Properties

      public AnswerRequired AnswerRequired { get { return this.Question.AnswerRequired; } }
      public bool IsServerSideSkipped { get; set; }
      public bool IsLogicEvaluationExecutedServerSide { get; set; }

      #endregion

      public void AddAnswer(IVariable variable, Answer answer)
      {

      }

      public void ClearAnswers() { }

      public int CallCount { get { return 0; } }

      #region Theme
      /// <summary>
      /// Returns the first theme text found by name along the language chain; null when there is no
      /// block, no theme or no language matches.
      /// </summary>
      public ILocalizableText GetThemeText(string name)
      {
         ILocalizableText text = null;

         if (Question.Block != null && Question.Block.Questionnaire.Theme != null)
         {
            int i = 0;
            do
            {
               text = Question.Block.Questionnaire.Theme.GetThemeTextByName(name, languages[i], false);
               if (text != null) break;
               i++;
            } while (i < languages.Count);
         }

         return text;
      }

      /// <summary>
      /// Resolves the property named by the selector expression through ObjectHelpers.GetProperty
      /// and reads it by reflection from the questionnaire's theme; null without a block, without a
      /// theme or when no property is resolved.
      /// </summary>
      public virtual object GetThemeProperty<TValue>(Expression<Func<ITheme, TValue>> selector)
      {
         if (Question.Block == null || Question.Block.Questionnaire.Theme == null) return null;

         PropertyInfo info = Utilities.ObjectHelpers.GetProperty(selector);

         if (info == null) return null;
         else return info.GetValue(Question.Block.Questionnaire.Theme);
      }

      public string GetThemePropertyValue(ThemeElementType elementType, string elementName)
      {
         IBlock block = Question.Block;
         if (block == null) return null;

         ITheme theme = block.Questionnaire.Theme;
         if (theme == null) return null;

         // The element type is compared by its int value and the name with case-sensitive ordinal
         // Equals; only the first match is used.
         List<IThemeElementProperty> list = theme.ThemeElementProperties
             .Where(element => element.ThemeElementType == (int)elementType && element.Name.Equals(elementName))
             .ToList();

         return list.FirstOrDefault()?.Value;
      }

      /// <summary>
      /// Returns null even when the theme members above find a theme through the question's block.
      /// </summary>
      public ITheme GetTheme()
      {
         return null;
      }

      #endregion

      #region grid rows/columns

      public virtual IEnumerable<int> GetRowsPositions()
      {
         return null;
      }

      public virtual IEnumerable<int> GetColumnsPositions()
      {
         return null;
      }

      #endregion

      #region Settings

      /// <summary>
      /// The question's setting wins, and the variable is consulted only when that yields null. For
      /// a non-nullable value type T the null test is never true, so the variable is never
      /// consulted.
      /// </summary>
      public T GetSetting<T>(string name, IVariable variable)
      {
         T setting = this.GetSetting<T>(name);

         if (setting == null)
            return variable.GetSetting<T>(name);
         else
            return setting;
      }

      /// <summary>
      /// Any exception from the question's lookup is replaced by
      /// InvalidQuestionSettingValueException carrying the setting name and T; the original
      /// exception is not passed on.
      /// </summary>
      public T GetSetting<T>(string name)
      {
         try
         {
            return Question.GetSetting<T>(name);
         }
         catch
         {
            throw new Exceptions.SurveyEngine.InvalidQuestionSettingValueException(name, typeof(T));
         }
      }

      public IEnumerable<T> GetSettings<T>(string name)
      {
         return Question.GetSettings<T>(name);
      }

      public string GetSettingValueWithoutRecall(string name)
      {
         return null;
      }

      /// <summary>
      /// Returns the first non-null value along the language chain, or null from the last language
      /// if none has one. For a non-nullable value type T the first language always wins.
      /// </summary>
      public virtual T GetTranslatableSetting<T>(string name)
      {
         T setting;
         setting = default(T);
         int i = 0;
         do
         {
            setting = Question.GetTranslatableSetting<T>(languages[i], name);
            if (setting != null) break;
            i++;
         } while (i < languages.Count);
         return setting;
      }

      /// <summary>
      /// A language counts as a hit only when its sequence has at least one element, tested with
      /// MoveNext on a fresh enumerator. If every language comes back empty, the last language's
      /// empty sequence is returned.
      /// </summary>
      public virtual IEnumerable<T> GetTranslatableSettings<T>(string name)
      {
         IEnumerable<T> results = Enumerable.Empty<T>();
         int i = 0;
         do
         {
            results = Question.GetTranslatableSettings<T>(languages[i], name);
            if (results.GetEnumerator().MoveNext())
               break;
            i++;
         } while (i < languages.Count);

         return results;
      }

      public virtual IEnumerable<IQuestionSetting> GetQuestionSettings(string name)
      {
         // The name is turned into a setting definition through the question type before the
         // question is asked; no language fallback applies.
         return Question.GetQuestionSettings(Question.Type.GetSettingDefinition(name));
      }

      public virtual IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(string name)
      {
         IEnumerable<ITranslatableQuestionSetting> results = Enumerable.Empty<ITranslatableQuestionSetting>();

         int i = 0;

         do
         {
            results = Question.GetQuestionTranslatableSettings(Question.Type.GetSettingDefinition(name), languages[i]);
            if (results.GetEnumerator().MoveNext())
               break;
            i++;
         } while (i < languages.Count);

         return results;
      }

      #endregion

      #region Variables

      /// <summary>
      /// Both flags are ignored; the question's variables are returned as the question holds them.
      /// </summary>
      public IEnumerable<IVariable> GetVariables(bool performEliminationOnVariable = false, bool useForDisplayOrderCalculator = false)
      {
         return Question.Variables;
      }

      /// <summary>
      /// The language chain is tried first. Only when no language gives a value, and only for the
      /// Text setting of a variable in a LookupTable question, does it fall back to the column text
      /// map.
      /// </summary>
      public string GetVariableTranslatableSetting(IVariable variable, string name)
      {
         string variableTextValue = null;
         int i = 0;
         do
         {
            variableTextValue = variable.GetTranslatableSetting(name, languages[i]);
            if (variableTextValue != null) break;
            i++;
         } while (i < languages.Count);

         // the default text of a lookup table is in variable
         if (variable.Question.Type.Name == "LookupTable" && name == "Text" && variableTextValue == null)
            variableTextValue = GetLookupTableColumnText(variable);
         return variableTextValue;
      }

      /// <summary>
      /// Looks up the variable's ColumnName setting in each language's entry of
      /// defaultTranslatableTexts, in chain order, skipping languages absent from the map; null
      /// when the map is null or nothing matches.
      /// </summary>
      private string GetLookupTableColumnText(IVariable variable)
      {
         string variableTextValue = null;
         int i = 0;
         if (defaultTranslatableTexts != null)
         {
            string variableName = variable.GetSetting<string>("ColumnName");
            do
            {
               if (defaultTranslatableTexts.ContainsKey(languages[i]))
                  defaultTranslatableTexts[languages[i]].TryGetValue(variableName, out variableTextValue);
               if (variableTextValue != null) break;
               i++;
            } while (i < languages.Count);
         }
         return variableTextValue;
      }

      public T GetVariableSetting<T>(IVariable variable, string name)
      {
         return variable.GetSetting<T>(name);
      }
      #endregion

      #region Choices

      /// <summary>
      /// Uses the choice list of the first variable that references choiceListId. Take runs before
      /// OrderBy: with 150 choices, the first 100 in the list's own order are kept and then sorted
      /// by Position, so a low-Position choice past the 100th is dropped.
      /// </summary>
      public IEnumerable<IChoice> GetChoices(int choiceListId)
      {
         var list = GetVariables()
             .Where(variable => variable.ChoiceListId == choiceListId)
             .Select(variable => variable.ChoiceList)
             .FirstOrDefault();

         int count = list != null ? Math.Min(list.Choices.Count(), MAX_CHOICE_LIST_SIZE) : 0;
         return list == null ? new IChoice[] { } : list.Choices.Take(count).OrderBy(x => x.Position).AsEnumerable();
      }

      /// <summary>
      /// The elimination and randomization arguments are ignored; the result equals that of the
      /// plain overload.
      /// </summary>
      public IEnumerable<IChoice> GetChoices(int choiceListId, string eliminateChoicesIfVariablesAnswered, string eliminateChoicesIfVariablesNotAnswered, string eliminateChoicesExcluded, byte? randomizationPattern, int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId)
      {
         return GetChoices(choiceListId);
      }

      /// <summary>
      /// Searches only the capped, sorted list, so a default choice beyond the first 100 is not
      /// found.
      /// </summary>
      public virtual IChoice GetDefaultChoice(int choiceListId)
      {
         return GetChoices(choiceListId).FirstOrDefault(c => c.Default && c.Visible);
      }

      public IEnumerable<IChoice> GetChoices(IVariable variable)
      {
         // A variable without a choice list gets an empty array rather than null.
         if (!variable.ChoiceListId.HasValue) return new IChoice[] { };
         else return GetChoices(variable.ChoiceListId.Value);
      }

      public string GetChoiceText(IChoice choice)
      {
         string text = null;
         int i = 0;
         do
         {
            text = choice.GetText(languages[i]);
            if (text != null) break;
            i++;
         } while (i < languages.Count);

         // ApplyRecalls returns its input unchanged here, so the text passes through as found,
         // including null when no language has it.
         return ApplyRecalls(text, RecallMode.Question);
      }

      /// <summary>
      /// questionType is ignored; the title is the choice text with HTML tags removed.
      /// </summary>
      public string GetChoiceTitle(IChoice choice, string questionType = null)
      {
         return Html.StripHtmlTags(GetChoiceText(choice), false, false);
      }

      public T GetChoiceSetting<T>(IChoice choice, string name)
      {
         return choice.GetSetting<T>(name);
      }

      public string GetTranslatableChoiceSetting(IChoice choice, string name)
      {
         string text = null;
         int i = 0;
         do
         {
            text = choice.GetTranslatableSetting(name, languages[i]);
            if (text != null) break;
            i++;
         } while (i < languages.Count);
         return text;
      }

      public bool IsChoicesRandomized(IVariable variable) { return false; }

      public string GetSpecialAttributeTag(IChoice choice) { return ""; }
      #endregion

      #region Question type
      public IQuestionType GetQuestionType()
      {
         return Question.Type;
      }

      public virtual IBaseQuestionTypeStyle GetQuestionStyle(int styleId)
      {
         IBaseQuestionTypeStyle qts = null;
         // Null when the type has no styles or none has the given id.
         if (Question.Type.QuestionTypeStyles != null && Question.Type.QuestionTypeStyles.Count() > 0)
            qts = Question.Type.QuestionTypeStyles.FirstOrDefault(x => x.Id == styleId);

         return qts;
      }


      public string GetQuestionTypeName()
      {
         return this.GetQuestionType().Name;
      }
      #endregion

      #region Text
      public virtual string GetText()
      {
         string text = null;
         int i = 0;
         do
         {
            text = Question.GetText(languages[i]);
            if (text != null) break;
            i++;
         } while (i < languages.Count);

         // After the language walk, falls back to the first stored text in any language, so a
         // question with texts only in other languages still shows one of them.
         if (text == null && Question.Texts.Any())
         {
            text = Question.Texts.ElementAt(0).Text;
         }

         return ApplyRecalls(text, RecallMode.Question);
      }

      public virtual string GetTitle()
      {
         // Tags are stripped first and entities decoded afterwards, so decoded entities such as
         // &lt; are left in the title as literal characters.
         return HttpUtility.HtmlDecode(Html.StripHtmlTagsComplete(this.GetText(), false, false));
      }

      /// <summary>
      /// Same language walk as GetText but without the any-language fallback, so this can return
      /// null where GetText would not.
      /// </summary>
      public virtual string GetShortText()
      {
         string text = null;
         int i = 0;
         do
         {
            text = Question.GetShortText(languages[i]);
            if (text != null) break;
            i++;
         } while (i < languages.Count);
         return ApplyRecalls(text, RecallMode.Question);
      }
      #endregion

      #region GetAnswer

      public Answer GetAnswer(IVariable variable)
      {
         return null;
      }

      #endregion

      #region misc
      /// <summary>
      /// Fixed rendering switches: matrix 1, S2 off, JavaScript validations on.
      /// </summary>
      public int CurrentMatrix
      {
         get { return 1; }
      }

      public bool UseS2
      {
         get { return false; }
      }

      public bool OutputJavascriptValidations
      {
         get { return true; }
      }

      /// <summary>
      /// Recall placeholders are not resolved, so every caller that applies recalls receives its
      /// own input back.
      /// </summary>
      public string ApplyRecalls(string text, RecallMode mode)
      {
         return text;
      }

      #endregion

      #region Error handling
      public bool HasErrors()
      {
         return false;
      }

      public bool VariableHasErrors(IVariable variable)
      {
         return false;
      }
      public int ErrorCount()
      {
         return 0;
      }

      public bool HasErrors(IVariable variable)
      {
         return false;
      }

      public IEnumerable<string> GetQuestionErrorMessages()
      {
         return errorMessages;
      }

      public IEnumerable<string> GetVariableErrorMessages(IVariable variable)
      {
         return errorMessages;
      }

      /// <summary>
      /// Uses the enum member's name as the message text.
      /// </summary>
      public string GetDefaultErrorMessage(MessageCodeType code)
      {
         return code.ToString();
      }

      #endregion



      public int GetQuestionId()
      {
         return Question.Id;
      }

      public string GetQuestionName()
      {
         return Question.Name;
      }

      #region ISurveyDataProvider Members

      public IRespondent CurrentRespondent { get; set; }

      public Device Device { get { return Device.EmptyDevice; } }

      public ITimeZoneProvider TimeZoneProvider { get; set; }

      #endregion

      public virtual bool IsQuestionNameRendered
      {
         get { return true; }
      }

      public virtual bool IsQuestionLabelRendered
      {
         get { return true; }
      }

      /// <summary>
      /// Returns the input sequence unchanged and in its original order, whatever the options.
      /// </summary>
      public IEnumerable<T> Randomize<T>(IEnumerable<T> enumerable, RandomizationOptions options) where T : IRandomizable
      {
         return enumerable;
      }

      public IEnumerable<int> GetEliminationPosition(IEnumerable<string> variableNames)
      {
         return null;
      }

      #region PerformLogic

      public Answer ExecuteGetAnswer(Func<Answer> getFunction)
      {
         return null;
      }

      public Mention ExecuteGetFirstMention(Func<Mention> getFunction)
      {
         return null;
      }

      /// <summary>
      /// Display-if and hide-if logic are read from the question's ask and skip logic, though
      /// ExecuteLogic never evaluates them.
      /// </summary>
      public ISkipLogic GetQuestionDisplayIfLogic()
      {
         return Question.AskQuestionLogic;
      }

      public ISkipLogic GetQuestionHideIfLogic()
      {
         return Question.SkipQuestionLogic;
      }

      public string GetRespondentFilePath(IVariable variable)
      {
         return null;
      }

      public string GetRespondentTempFilePath(IVariable variable)
      {
         return null;
      }

      public string GetRespondentFileLink(IVariable variable, string fileName)
      {
         return null;
      }

      public void SaveRespondentFile(IVariable variable)
      {
      }

      public void DeleteRespondentFile(IVariable variable)
      {
      }

      public void DeleteRespondentTempFile(IVariable variable)
      {
      }

      public IFileUploadValidator GetFileUploadValidator(IVariable variable)
      {
         return null;
      }

      /// <summary>
      /// Always false; the given logic is not evaluated.
      /// </summary>
      public bool ExecuteLogic(ISkipLogic logic)
      {
         return false;
      }

      public ILogicProvider Logic
      {
         get;
         private set;
      }

      #endregion

      public bool IsSoftPromptChoice(IVariable variable, string choiceValue)
      {
         // Only the first SoftPromptChoiceCode setting is considered, compared with choiceValue
         // ignoring case under the invariant culture; with no such setting the answer is false.
         IQuestionSetting softPromptCode = this.GetQuestionSettings("SoftPromptChoiceCode").FirstOrDefault();
         return softPromptCode != null && softPromptCode.Value.Equals(choiceValue, StringComparison.InvariantCultureIgnoreCase);
      }

      public bool RenderChoiceAsImage(string choiceType)
      {
         return false;
      }

      public ISkipLogic GetHideIfLogic(string variableName)
      {
         return null;
      }

      /// <summary>
      /// Reports the requested language, not the language in the fallback chain whose text was
      /// actually found.
      /// </summary>
      public string RenderLanguage
      {
         get { return Language; }
      }

   }
}
