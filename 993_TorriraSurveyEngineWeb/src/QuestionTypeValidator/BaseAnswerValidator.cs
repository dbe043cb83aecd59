/*
 * Shared base for question-type answer validators. Subclasses implement ValidateAnswer and reuse
 * the helpers here, which read settings through SettingProvider (falling back to the control data
 * Provider), walk the mentions of an answer, and check choices, text lengths, input masks and
 * open-end text. PreValidateAnswer and PostValidateAnswer wrap the ValidateAnswer calls, so a
 * validator can gather state across several variables and report at the end, as
 * LookupTableAnswerValidator does. The base versions of these hooks return no errors. Length
 * checks measure text after trimming and removing line breaks, and the error builders attach a min
 * or max parameter to the provider's default message.
 */
namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SurveyControls;
    using static Evsano.API.SurveyControls.WebControlSettings;
    using Evsano.API.SurveyEngine;

    using Torrira.SurveyEngine.BLL.Context;
    using Torrira.SurveyEngine.BLL.Parser;
    using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
    using Torrira.SurveyEngine.Parser;

    public abstract class BaseAnswerValidator : ISurveyAnswerValidator
    {
        #region Other Members

        #region Fields

        /// <summary>
        /// Used when MaxAnswerLength is unset or is set below 1.
        /// </summary>
        protected const int DEFAULT_MAXIMUM_LENGTH = 32000;

        protected const int DEFAULT_MINIMUM_LENGTH = 0;

        /// <summary>
        /// A setting provider assigned explicitly; while it is null, SettingProvider returns
        /// Provider instead.
        /// </summary>
        private ISettingProvider settingProvider;

        #endregion Fields

        #region Properties

        public IControlDataProvider Provider { get; set; }

        public IEnumerable<Answer> Answers { get; set; }

        public Device Device { get; set; }

        public ISettingProvider SettingProvider
        {
            get
            {
                // With no separate setting provider assigned, settings come from the same Provider
                // that supplies choices and logic.
                return settingProvider ?? Provider;
            }

            set
            {
                settingProvider = value;
            }
        }
        #endregion Properties

        protected T GetSetting<T>(string settingName) { return SettingProvider.GetSetting<T>(settingName); }

        /// <summary>
        /// For a nullable or reference T, a null from SettingProvider falls back to the variable's
        /// own setting of the same name.
        /// </summary>
        protected T GetSetting<T>(string name, IVariable variable)
        {
            var retVal = SettingProvider.GetSetting<T>(name);

            if (retVal == null) return variable.GetSetting<T>(name);

            return retVal;
        }

        /// <summary>
        /// Only values starting with '[' go through ApplyRecalls with previous answers. Other
        /// values, including null or blank ones, are returned unchanged.
        /// </summary>
        protected string GetSettingWithRecall(string setting)
        {
            var result = this.GetSetting<string>(setting);
            if (!string.IsNullOrWhiteSpace(result) && result.StartsWith("["))
            {

                result = Provider.ApplyRecalls(result, RecallMode.PreviousAnswers);

            }
            return result;

        }

        protected IEnumerable<T> GetSettings<T>(string settingName) { return SettingProvider.GetSettings<T>(settingName); }

        /// <summary>
        /// Returns the errors for one variable's answer; an empty sequence means the answer passed.
        /// </summary>
        public abstract IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer);

        /// <summary>
        /// Runs before the ValidateAnswer calls, so a subclass that accumulates state across those
        /// calls can reset it here.
        /// </summary>
        public virtual IEnumerable<AnswerError> PreValidateAnswer()
        {
            return new AnswerError[0];
        }

        /// <summary>
        /// Whether an answer is required comes only from the provider's AnswerRequired flag; the
        /// variable argument is not consulted.
        /// </summary>
        public virtual bool IsAnswerRequired(IVariable variable) { return Provider.AnswerRequired == AnswerRequired.Yes; }

        public virtual bool IsSoftPrompt(IVariable variable) { return Provider.AnswerRequired == AnswerRequired.SoftPrompt; }

        public virtual bool HasAnswerValues(IVariable variable, Answer answer)
        {
            // A null answer, one with no mention keys, or one flagged IsEmpty has no values.
            // Otherwise every mention needs a non-blank Value.
            if (answer == null || answer.Mentions.Keys.Count == 0 || answer.IsEmpty)
                return false;

            return ExecuteValidationOnEveryMention(HasMentionValue, variable, answer);
        }

        public virtual bool AreOpenEndsValid(IVariable variable, Answer answer)
        {
            return ExecuteValidationOnEveryMention(HasMentionOpenEnd, variable, answer);
        }

        public virtual IEnumerable<AnswerError> PostValidateAnswer() { return new AnswerError[0]; }

        public virtual bool IsVariableOpenEnd(IVariable variable) { return false; }

        /// <summary>
        /// Returns false at the first mention that fails Validate, and true otherwise. A null
        /// answer or one with no mentions also gives true.
        /// </summary>
        protected bool ExecuteValidationOnEveryMention(Func<IVariable, Mention, bool> Validate, IVariable variable, Answer answer)
        {
            if (answer != null)
            {
                foreach (var mentionKey in answer.Mentions.Keys)
                {
                    if (!Validate(variable, answer.Mentions[mentionKey])) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs validate on the first mention the keys yield and returns its error at once, so
        /// later mentions are not visited. A null answer or one with no mentions yields null.
        /// </summary>
        protected AnswerError ExecuteValidationOnEveryMention(Func<IVariable, Mention, AnswerError> validate, IVariable variable, Answer answer)
        {
            if (answer != null)
            {
                foreach (var mentionKey in answer.Mentions.Keys)
                {
                    return validate(variable, answer.Mentions[mentionKey]);
                }
            }

            return null;
        }

        /// <summary>
        /// The mask comes from the ValidationMask setting and is compiled on each call. With no
        /// mask set, every value passes.
        /// </summary>
        protected bool ValidateInputMask(IVariable variable, Mention mention)
        {
            var inputPattern = this.GetSetting<string>("ValidationMask");

            if (!string.IsNullOrEmpty(inputPattern))
            {
                InputMaskParser maskValidator = new InputMaskParser();
                maskValidator.Compile(inputPattern);
                return maskValidator.IsMatch(mention.Value);
            }

            return true;
        }

        protected bool HasMentionValue(IVariable variable, Mention mention) { return !string.IsNullOrWhiteSpace(mention.Value); }

        /// <summary>
        /// Passes when the mention's choice needs no open-end text, or when OpenEnd holds non-blank
        /// text.
        /// </summary>
        protected bool HasMentionOpenEnd(IVariable variable, Mention mention)
        {
            return !MentionRequiresOpenEndValue(variable, mention) || !string.IsNullOrWhiteSpace(mention.OpenEnd);
        }

        /// <summary>
        /// Open-end text is required only when the variable has open ends and a choice list id, and
        /// the choice whose Value equals the mention's Value has an OpenEnd type other than None
        /// and is not a soft-prompt choice. Any missing piece gives false. The value comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        protected virtual bool MentionRequiresOpenEndValue(IVariable variable, Mention mention)
        {
            var isTxt = false;

            if (variable != null)
            {
                if (variable.HasOpenEnd)
                {
                    if (variable.ChoiceListId.HasValue)
                    {
                        var mentionChoice = Provider.GetChoices(variable.ChoiceListId.Value).FirstOrDefault(c => string.Equals(c.Value, mention.Value));
                        isTxt = mentionChoice != null && mentionChoice.OpenEnd != OpenEndType.None && !Provider.IsSoftPromptChoice(variable, mentionChoice.Value);
                    }
                }
            }
            return isTxt;
        }

        /// <summary>
        /// Valid only if the variable has a ChoiceList containing the mention's value. The open-end
        /// and phone validators run their text checks only when this fails.
        /// </summary>
        protected virtual bool ValidateChoice(IVariable variable, Mention mention)
        {
            return variable.ChoiceList != null && variable.ChoiceList.GetByValue(mention.Value) != null;
        }

        /// <summary>
        /// Evaluates the skip logic against the current respondent's project and session, so
        /// RespondentContext.Current must be set.
        /// </summary>
        protected bool ExecuteClientSideLogic(ISkipLogic skipLogic, IQuestion currentQuestion)
        {
            var respondentContext = RespondentContext.Current;

            return SequenceSkipLogicFactory
                 .CreateSkipLogic(skipLogic)
                 .Execute(new ParserRespondentProvider(respondentContext.Project, respondentContext.Session, currentQuestion), null);
        }

        /// <summary>
        /// The length is measured after ReplaceInvalidCharacters, so surrounding spaces and line
        /// breaks do not count.
        /// </summary>
        protected virtual bool ValidateMaxCharacterLength(IVariable variable, Mention mention)
        {
            var maxLength = this.GetSetting<int?>("MaxAnswerLength") ?? DEFAULT_MAXIMUM_LENGTH;

            return ValidateMaxCharacterLength(ReplaceInvalidCharacters(mention.Value).Length, maxLength);
        }

        /// <summary>
        /// An unset MinAnswerLength means a minimum of 0.
        /// </summary>
        protected virtual bool ValidateMinCharacterLength(IVariable variable, Mention mention)
        {
            var minLength = this.GetSetting<int?>("MinAnswerLength") ?? 0;

            return ValidateMinCharacterLength(ReplaceInvalidCharacters(mention.Value).Length, minLength);
        }

        /// <summary>
        /// A minimum below 1 means no minimum, so any length, including 0, passes.
        /// </summary>
        protected bool ValidateMinCharacterLength(int intputLength, int minLength)
        {
            if (minLength < 1)
            {
                minLength = 0;
            }

            return intputLength >= minLength;
        }

        /// <summary>
        /// A maximum below 1 is replaced by DEFAULT_MAXIMUM_LENGTH. For example, maxLength 0 with
        /// an input length of 40 checks 40 &lt;= 32000 and passes.
        /// </summary>
        protected bool ValidateMaxCharacterLength(int inputLength, int maxLength)
        {
            if (maxLength < 1)
            {
                maxLength = DEFAULT_MAXIMUM_LENGTH;
            }

            return inputLength <= maxLength;
        }

        /// <summary>
        /// For TextHighlighter questions the mention value is parsed as a zero-based index and
        /// matched to choice Position index + 1, so value "2" selects Position 3; int.Parse throws
        /// on non-numeric text. Other question types match on exact Value. The method returns null
        /// when there is no choice list or no match.
        /// </summary>
        protected IChoice GetMentionChoice(IVariable variable, Mention mention)
        {
            if (variable.ChoiceList != null)
            {
                if (variable.Question.Type.Name == "TextHighlighter")
                    return variable.ChoiceList.Choices.Where(choice => choice.Position == int.Parse(mention.Value) + 1).FirstOrDefault();
                else
                    return variable.ChoiceList.Choices.Where(x => x.Value == mention.Value).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Keeps only choices whose skip logic is absent or false, whose display logic is absent or
        /// true, and which are not soft-prompt choices. Because Where is lazy, this logic runs
        /// again each time the result is enumerated.
        /// </summary>
        protected IEnumerable<IChoice> GetSequencedChoices(IVariable variable)
        {
            if (!variable.ChoiceListId.HasValue) return Enumerable.Empty<IChoice>();

            return Provider.GetChoices(variable.ChoiceListId.Value)
                .Where(c => (c.SkipLogic == null || !Provider.ExecuteLogic(c.SkipLogic)) &&
                        (c.DisplayLogic == null || Provider.ExecuteLogic(c.DisplayLogic)) &&
                            !Provider.IsSoftPromptChoice(variable, c.Value));
        }

        /// <summary>
        /// Passes the limit under the "min" key so the message can show it.
        /// </summary>
        protected AnswerError GetMinimumLengthError(int minimumLength)
        {
            return new AnswerError(
                        MessageCodeType.InvalidCharactersMin,
                        Provider.GetDefaultErrorMessage(MessageCodeType.InvalidCharactersMin),
                        new Dictionary<string, object>
                            {
                                {"min", minimumLength}
                            });
        }

        /// <summary>
        /// Same shape as the minimum error, with the limit under the "max" key.
        /// </summary>
        protected AnswerError GetMaximumLengthError(int maximumLength)
        {
            return new AnswerError(
                        MessageCodeType.InvalidCharactersMax,
                        Provider.GetDefaultErrorMessage(MessageCodeType.InvalidCharactersMax),
                        new Dictionary<string, object>()
                            {
                                {"max", maximumLength}
                            });
        }

        /// <summary>
        /// Reads MinAnswerLength directly and defaults to 0, independent of any adjustment an
        /// overridden length check makes.
        /// </summary>
        protected AnswerError GetMinLengthQuestionSettingError()
        {
            var minLength = this.GetSetting<int?>("MinAnswerLength") ?? 0;

            return GetMinimumLengthError(minLength);
        }

        protected AnswerError GetMaxLengthQuestionSettingError()
        {
            var maxLength = this.GetSetting<int?>("MaxAnswerLength") ?? DEFAULT_MAXIMUM_LENGTH;

            return GetMaximumLengthError(maxLength);
        }

        /// <summary>
        /// Trims the ends and then removes CRLF, LF and CR. For example, " ab\r\ncd " becomes
        /// "abcd", with length 4.
        /// </summary>
        protected string ReplaceInvalidCharacters(string value)
        {
            return value.Trim()
                .Replace(Environment.NewLine, "")
                .Replace("\n", "")
                .Replace("\r", "");
        }
        #endregion Other Members
    }
}
