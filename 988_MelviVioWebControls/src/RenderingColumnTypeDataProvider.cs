/*
 * Adapts a grid question's data provider to one cell, given by a row and a column, so a per-cell
 * control can render as if it were a standalone question. Most members forward to the wrapped
 * provider. The overrides narrow results to the cell: one variable resolved from the row's
 * variable names at the column position, column settings with a few renames, a question type name
 * taken from the column type, no choices for text and numeric columns, titles built from row and
 * column labels with HTML stripped, and soft-prompt checks against the column's code.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.ListRandomization;
using Evsano.API.SurveyEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls
{
    public class RenderingColumnTypeDataProvider : ColumnSettingProvider, IControlDataProvider, ISettingProvider, IChoiceProvider
    {
        /// <summary>
        /// The grid-level provider. Forwarded setters such as TimeZoneProvider and
        /// IsLogicEvaluationExecutedServerSide write into it, so the change is shared with the
        /// whole grid.
        /// </summary>
        protected IControlDataProvider controlProvider;
        /// <summary>
        /// Resolved once per cell. It is null when the row is not a VariableRow or no variable name
        /// matches case-insensitively.
        /// </summary>
        private IVariable variable;

        public RenderingColumnTypeDataProvider(IControlDataProvider baseProvider, Row row, Column column) : base(baseProvider, column)
        {
            controlProvider = baseProvider;
            CurrentColumn = column;
            CurrentRow = row;
            variable = GridSettings.GetCellVariable(row as VariableRow, column, baseProvider.GetVariables());
        }

        public Column CurrentColumn { get; private set; }

        public Row CurrentRow { get; private set; }

        // MinValue and MaxValue are not available to numeric cell types, so we need to ignore them
        public override T GetSetting<T>(string _name)
        {
            // Every column type except ImageSelector reads its width from ControlWidth. An
            // ImageSelector keeps the plain Width setting.
            if (_name == "Width" && CurrentColumn.ColumnType != Grids.ColumnType.ImageSelector)
            {
                return GetSetting<T>("ControlWidth");
            }
            // This tests the wrapped provider's question type, not this cell's mapped name from
            // GetQuestionTypeName.
            if (controlProvider.GetQuestionTypeName() == "RunningTotal" && (_name == "MinValue" || _name == "MaxValue"))
            {
                return default(T);
            }
            // The base is ColumnSettingProvider built with this column, so any other setting
            // resolves at column level.
            return base.GetSetting<T>(_name);
        }

        public virtual string GetChoiceText(IChoice _choice)
        {
            // These three column types render no choice text in the cell. Every other type uses
            // the grid's choice text.
            if (CurrentColumn.ColumnType == Grids.ColumnType.RadioButton || CurrentColumn.ColumnType == Grids.ColumnType.CheckBox || CurrentColumn.ColumnType == Grids.ColumnType.ImageSelector)
            {
                return string.Empty;
            }
            return controlProvider.GetChoiceText(_choice);
        }

        public virtual string GetChoiceTitle(IChoice choice, string questionType = null)
        {
            string result;
            // For NetPromoter the title is only the choice text. Otherwise it is prefixed with the
            // row label: a row labelled "Price" and a choice "Good" give "Price - Good" before
            // tags are stripped.
            if (string.IsNullOrEmpty(questionType) == false && questionType.Equals("NetPromoter"))
            {
                result = controlProvider.GetChoiceText(choice);
            }
            else
            {
                result = $"{CurrentRow.Label} - {controlProvider.GetChoiceText(choice)}";
            }
            return Evsano.Utilities.Html.StripHtmlTags(result);
        }

        public T GetChoiceSetting<T>(IChoice _choice, string _name)
        {
            return controlProvider.GetChoiceSetting<T>(_choice, _name);
        }

        public virtual string GetTranslatableChoiceSetting(IChoice choice, string name)
        {
            return controlProvider.GetTranslatableChoiceSetting(choice, name);
        }

        public IEnumerable<IVariable> GetVariables(bool performEliminationOnVariable = false, bool useForDisplayOrderCalculator = false)
        {
            // Both flags are ignored. The result always has exactly one element, which is null
            // when no cell variable was resolved.
            return new[] { variable };
        }

        public virtual IEnumerable<int> GetRowsPositions()
        {
            // Returns null rather than an empty list, because a single cell has no row positions
            // of its own.
            return null;
        }

        public virtual IEnumerable<int> GetColumnsPositions()
        {
            // Returns null rather than an empty list, for the same reason: a single cell has no
            // column positions of its own.
            return null;
        }

        public Answer GetAnswer(IVariable _variable)
        {
            return controlProvider.GetAnswer(_variable); ;
        }

        public IEnumerable<string> GetVariableErrorMessages(IVariable _variable)
        {
            return controlProvider.GetVariableErrorMessages(_variable);
        }

        public IQuestionType GetQuestionType()
        {
            return controlProvider.GetQuestionType();
        }

        public virtual IBaseQuestionTypeStyle GetQuestionStyle(int _styleId)
        {
            return controlProvider.GetQuestionStyle(_styleId);
        }

        public string GetQuestionTypeName()
        {
            // The column type decides which standalone control type the cell acts as. Text maps to
            // "TextAnswer", and any unlisted type falls back to the grid's own type name.
            switch (CurrentColumn.ColumnType)
            {
                case Grids.ColumnType.CheckBox:
                    return "CheckBox";
                case Grids.ColumnType.DropDownList:
                    return "DropDownList";
                case Grids.ColumnType.ImageSelector:
                    return "ImageSelector";
                case Grids.ColumnType.NumericAnswer:
                    return "NumericAnswer";
                case Grids.ColumnType.RadioButton:
                    return "RadioButton";
                case Grids.ColumnType.Slider:
                    return "Slider";
                case Grids.ColumnType.Text:
                    return "TextAnswer";
                default:
                    return controlProvider.GetQuestionTypeName();
            }
        }

        public ITimeZoneProvider TimeZoneProvider
        {
            get
            {
                return controlProvider.TimeZoneProvider;
            }
            set
            {
                controlProvider.TimeZoneProvider = value;
            }
        }

        public ILocalizableText GetThemeText(string _name)
        {
            return controlProvider.GetThemeText(_name);
        }

        public object GetThemeProperty<TValue>(System.Linq.Expressions.Expression<Func<ITheme, TValue>> selector)
        {
            return controlProvider.GetThemeProperty<TValue>(selector);
        }

        public IEnumerable<IChoice> GetChoices(int _choiceListId)
        {
            // Only this overload suppresses choices for text and numeric columns. The other
            // GetChoices overloads forward without filtering.
            if (CurrentColumn.ColumnType == Grids.ColumnType.Text || CurrentColumn.ColumnType == Grids.ColumnType.NumericAnswer)
            {
                return Enumerable.Empty<IChoice>();
            }
            return controlProvider.GetChoices(_choiceListId);
        }

        public IEnumerable<IChoice> GetChoices(int choiceListId, string eliminateChoicesIfVariablesAnswered, string eliminateChoicesIfVariablesNotAnswered, string eliminateChoicesExcluded, byte? randomizationPattern, int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId)
        {
            return controlProvider.GetChoices(choiceListId, eliminateChoicesIfVariablesAnswered, eliminateChoicesIfVariablesNotAnswered, eliminateChoicesExcluded, randomizationPattern, randomizationGroupCount, randomizationGroupPattern, randomizationSynchronizedQuestionId);
        }

        public IEnumerable<IChoice> GetChoices(IVariable variable)
        {
            return controlProvider.GetChoices(variable);
        }

        public IChoice GetDefaultChoice(int choiceListId)
        {
            return controlProvider.GetDefaultChoice(choiceListId);
        }

        public bool IsChoicesRandomized(IVariable variable)
        {
            return controlProvider.IsChoicesRandomized(variable);
        }

        public string GetSpecialAttributeTag(IChoice _choice)
        {
            return controlProvider.GetSpecialAttributeTag(_choice);
        }

        public virtual string GetTitle()
        {
            // A row "Price" and a column "Importance" give "Price - Importance", with any HTML
            // tags in either label removed.
            return Evsano.Utilities.Html.StripHtmlTags(string.Format("{0} - {1}", CurrentRow.Label, CurrentColumn.Label));
        }

        public virtual string GetRowSideLabel(bool isLastElement)
        {
            // The last element of the row takes the right label; every other element takes the
            // left label.
            return Evsano.Utilities.Html.StripHtmlTags(isLastElement ? CurrentRow.RightLabel : CurrentRow.LeftLabel);
        }

        public string GetText()
        {
            return controlProvider.GetText();
        }

        public string GetShortText()
        {
            // A single cell contributes no short text.
            return string.Empty;
        }

        public bool IsServerSideSkipped
        {
            get
            {
                return controlProvider.IsServerSideSkipped;
            }
        }

        public bool IsLogicEvaluationExecutedServerSide
        {
            get
            {
                return controlProvider.IsLogicEvaluationExecutedServerSide;
            }
            set
            {
                controlProvider.IsLogicEvaluationExecutedServerSide = value;
            }
        }

        public virtual AnswerRequired AnswerRequired
        {
            get
            {
                return controlProvider.AnswerRequired;
            }
        }

        public int CurrentMatrix
        {
            get
            {
                return controlProvider.CurrentMatrix;
            }
        }

        public bool OutputJavascriptValidations
        {
            get
            {
                return controlProvider.OutputJavascriptValidations;
            }
        }

        public string ApplyRecalls(string _text, RecallMode _mode)
        {
            return controlProvider.ApplyRecalls(_text, _mode);
        }

        public bool HasErrors()
        {
            return controlProvider.HasErrors();
        }

        public bool VariableHasErrors(IVariable variable)
        {
            return controlProvider.VariableHasErrors(variable);
        }

        public int ErrorCount()
        {
            return controlProvider.ErrorCount();
        }

        public IEnumerable<string> GetQuestionErrorMessages()
        {
            return controlProvider.GetQuestionErrorMessages();
        }

        public string GetDefaultErrorMessage(MessageCodeType _code)
        {
            return controlProvider.GetDefaultErrorMessage(_code);
        }

        public int GetQuestionId()
        {
            return controlProvider.GetQuestionId();
        }

        public string GetQuestionName()
        {
            return controlProvider.GetQuestionName();
        }

        public bool IsQuestionNameRendered
        {
            get
            {
                return controlProvider.IsQuestionNameRendered;
            }
        }

        public bool IsQuestionLabelRendered
        {
            get
            {
                return controlProvider.IsQuestionLabelRendered;
            }
        }

        public Evsano.API.SurveyEngine.IRespondent CurrentRespondent
        {
            get
            {
                return controlProvider.CurrentRespondent;
            }
        }

        public Evsano.API.Device Device
        {
            get
            {
                return controlProvider.Device;
            }
        }

        public IEnumerable<T> Randomize<T>(IEnumerable<T> _enumerable, RandomizationOptions _options) where T : IRandomizable
        {
            return controlProvider.Randomize(_enumerable, _options);
        }

        public virtual IEnumerable<IQuestionSetting> GetQuestionSettings(string _name)
        {
            return controlProvider.GetQuestionSettings(_name);
        }

        public virtual IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(string _name)
        {
            return controlProvider.GetQuestionTranslatableSettings(_name);
        }

        public IEnumerable<int> GetEliminationPosition(IEnumerable<string> variableNames)
        {
            return controlProvider.GetEliminationPosition(variableNames);
        }

        public Answer ExecuteGetAnswer(Func<Answer> getFunction)
        {
            return controlProvider.ExecuteGetAnswer(getFunction);
        }

        public Evsano.API.Mention ExecuteGetFirstMention(Func<Evsano.API.Mention> getFunction)
        {
            return controlProvider.ExecuteGetFirstMention(getFunction);
        }

        public ILogicProvider Logic
        {
            get
            {
                return controlProvider.Logic;
            }
        }

        public string GetRespondentFilePath(IVariable variable)
        {
            return controlProvider.GetRespondentFilePath(variable);
        }

        public string GetRespondentTempFilePath(IVariable variable)
        {
            return controlProvider.GetRespondentTempFilePath(variable);
        }

        public string GetRespondentFileLink(IVariable variable, string fileName)
        {
            return controlProvider.GetRespondentFileLink(variable, fileName);
        }

        public void SaveRespondentFile(IVariable variable)
        {
            controlProvider.SaveRespondentFile(variable);
        }

        public void DeleteRespondentFile(IVariable variable)
        {
            controlProvider.DeleteRespondentFile(variable);
        }

        public void DeleteRespondentTempFile(IVariable variable)
        {
            controlProvider.DeleteRespondentTempFile(variable);
        }

        public IFileUploadValidator GetFileUploadValidator(IVariable variable)
        {
            return controlProvider.GetFileUploadValidator(variable);
        }

        public bool ExecuteLogic(ISkipLogic logic)
        {
            return controlProvider.ExecuteLogic(logic);
        }

        public bool IsSoftPromptChoice(IChoice choice)
        {
            // Uses the cell's resolved variable, which may be null. In that case the column-wide
            // path in the overload below applies.
            return IsSoftPromptChoice(variable, choice.Value);
        }

        public bool IsSoftPromptChoice(IVariable variable, string choiceValue)
        {
            // Soft prompting only applies when an answer is required (Yes or Both). Otherwise the
            // result is false.
            if (AnswerRequired == AnswerRequired.Yes || AnswerRequired == AnswerRequired.Both)
            {
                // The value is compared case-insensitively with the column's SoftPromptChoiceCode
                // setting. A null choiceValue would throw here.
                if (choiceValue.Equals(CurrentColumn.SettingProvider.GetSetting<string>("SoftPromptChoiceCode"), StringComparison.InvariantCultureIgnoreCase))
                {
                    // A multi-cell choice column without a cell variable is true only if none of
                    // the column's variables has this choice mentioned. With no column variables
                    // at all, All returns true.
                    if (variable == null && CurrentColumn.IsMultipleCellColumnType && CurrentColumn is ChoiceVariableColumn)
                    {
                        var gridWrapper = new GridWrapper(controlProvider);

                        return gridWrapper.GetColumnVariables(CurrentColumn).All(columnVariable => HasNoAnswerForChoice(columnVariable, choiceValue));
                    }

                    // A null variable reaching this line yields false through
                    // HasNoAnswerForChoice.
                    return HasNoAnswerForChoice(variable, choiceValue);
                }
            }
            return false;
        }

        private bool HasNoAnswerForChoice(IVariable variable, string choiceValue)
        {
            if (variable != null)
            {
                Answer answer = GetAnswer(variable);

                // True when there is no answer, or no mention carrying this exact value. For
                // example, an answer mentioning only "2" checked against "99" gives true.
                return answer == null || !answer.GetMentionsWithValues(new[] { choiceValue }).Any();
            }

            return false;
        }

        public bool RenderChoiceAsImage(string choiceType)
        {
            // Choices in a cell are never rendered as images, whatever choiceType is.
            return false;
        }

        public ISkipLogic GetHideIfLogic(string variableName)
        {
            return controlProvider.GetHideIfLogic(variableName);
        }

        /// <summary>
        /// Forwarded unchanged, so a cell renders in the same language as the grid.
        /// </summary>
        public string RenderLanguage => controlProvider.RenderLanguage;

        public bool UseS2 => controlProvider.UseS2;
    }
}
