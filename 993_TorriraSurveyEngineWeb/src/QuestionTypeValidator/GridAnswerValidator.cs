/*
 * Validates answers to grid questions and decides whether each grid variable must be answered. A
 * variable is placed by looking up its row and column in a lazily built grid wrapper. Answers to
 * row or column header open ends are checked here directly. Answers in body cells are handed to
 * the validator for that column's type, given this instance's provider and a per-cell settings
 * provider. Requirement checks combine the row's and column's answer-required flags, columns
 * disabled by choices picked elsewhere in the row, skip logic, open-end enforcement and net
 * promoter feedback rules, all read from the shared Answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;

using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyControls;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator;

public class GridAnswerValidator : BaseAnswerValidator
{
    private GridWrapper gridWrapper;
    /// <summary>
    /// Built from Provider on first access and cached, so Provider must be set before Grid is first
    /// used.
    /// </summary>
    protected GridWrapper Grid => gridWrapper ?? (gridWrapper = new GridWrapper(Provider));

    public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
    {
        BaseAnswerValidator validator = null;
        VariableRow row = Grid.FindRowOfVariable(variable);
        VariableColumn column = Grid.FindColumnOfVariable(variable);
        if (IsValidatingColumnHeader(variable))
        {
            return ValidateColumnHeader(variable, answer);
        }
        else if (IsValidatingRowHeader(variable))
        {
            return ValidateRowHeader(variable, answer);
        }
        else if (!HasAnswerValues(variable, answer))
        {
            return new List<AnswerError> { new AnswerError(MessageCodeType.IncompleteAnswer) };
        }
        if (column != null)
        {
            RenderingColumnTypeDataProvider settingProvider = new RenderingColumnTypeDataProvider(Provider, row, column);
            switch (column.ColumnType)
            {
                case ColumnType.Text:
                    validator = new TextAnswerValidator();
                    break;
                case ColumnType.Ranking:
                    // Ranking cells are checked as numbers with a minimum of 0, set on the column
                    // before the numeric validator reads its settings.
                    column.SetColumnSettingValue("MinValue", 0);
                    validator = new NumericAnswerValidator();
                    break;
                case ColumnType.NumericAnswer:
                    validator = new NumericAnswerValidator();
                    break;
                case ColumnType.RadioButton:
                case ColumnType.DropDownList:
                    validator = new ChoiceAnswerValidator();
                    break;
                case ColumnType.CheckBox:
                case ColumnType.MultiTextbox:
                    validator = new MultipleChoiceAnswerValidator();
                    break;
                case ColumnType.Slider:
                    validator = new SliderAnswerValidator();
                    break;
            }
            // Column types not listed in the switch leave validator null and produce no errors.
            if (validator != null)
            {
                validator.Provider = Provider;
                validator.SettingProvider = settingProvider;
                return validator.ValidateAnswer(variable, answer);
            }
            return Enumerable.Empty<AnswerError>(); // No relevant validation required
        }
        else
            return Enumerable.Empty<AnswerError>();

    }
    public override bool IsAnswerRequired(IVariable variable)
    {
        if (!IsVariableOpenEnd(variable))
        {
            return IsRowAnswerRequired(variable);
        }
        return IsOpenEndRequired(variable);
    }

    public override bool IsVariableOpenEnd(IVariable variable)
    {
        VariableRow row = Grid.FindRowOfVariable(variable);
        // Null when there is no row or the row has no open end, which falls back to the variable's
        // own HasOpenEnd flag. Otherwise true only for the row's open-end variable, compared by
        // exact name.
        bool? isVariableRowOpenEnd = row?.OpenEnd?.VariableName.Equals(variable.Name);
        return isVariableRowOpenEnd ?? variable.HasOpenEnd;
    }

    private bool IsOpenEndRequired(IVariable variable)
    {
        if (variable.HasOpenEnd)
        {
            // Open-end variables of NetPromoter questions follow the feedback rules. Variables
            // outside any row use the choice-column rule with no mention.
            if (variable.Question.Type.Name == "NetPromoter" && variable.VariableTypeEnum == VariableType.OpenEnd)
            {
                return IsFeedbackAnswerRequired(variable);
            }
            else if (Grid.FindRowOfVariable(variable) is null)
            {
                return MentionRequiresOpenEndValue(variable, null);
            }
            return IsRowOpenEndRequired(variable);
        }
        return false;
    }

    private bool IsFeedbackAnswerRequired(IVariable variable)
    {
        // The configured feedback variable is required when FeedbackAnswerRequired is on and no
        // answer under its name exists yet.
        if (variable.Question.Settings.Any(s => s.Value == variable.Name && s.QuestionSettingDefinition.Name == "FeedbackVariable"))
        {
            return variable.Question.Settings.Any(s => s.QuestionSettingDefinition.Name == "FeedbackAnswerRequired" && s.Value?.IsFeedbackAnswerRequired() == true) && !Answers.Any(x => x.VariableName == variable.Name);
        }

        if (Answers.FirstOrDefault().Mentions.Any())
        {
            // The first mention of the first answer is read as the 0–10 score. For example, 8
            // selects the passives setting and 9 the promoters setting. Each is required only
            // while exactly one answer, the score, is recorded.
            int answerMention = int.Parse(Answers.FirstOrDefault().Mentions?.ElementAt(0).Value.Value);

            if (answerMention < 7)
            {
                return variable.Question.Settings.Any(s => s.QuestionSettingDefinition.Name == "AnswerRequiredDetractors" && s.Value?.IsFeedbackAnswerRequired() == true) && Answers.Count() == 1;
            }
            else if (answerMention == 7 || answerMention == 8)
            {
                return variable.Question.Settings.Any(s => s.QuestionSettingDefinition.Name == "AnswerRequiredPassives" && s.Value?.IsFeedbackAnswerRequired() == true) && Answers.Count() == 1;
            }
            else
            {
                return variable.Question.Settings.Any(s => s.QuestionSettingDefinition.Name == "AnswerRequiredPromoters" && s.Value?.IsFeedbackAnswerRequired() == true) && Answers.Count() == 1;
            }
        }
        // With no score mention, the question-level AnswerRequired flag decides.
        return variable.Question.AnswerRequired == AnswerRequired.Yes;
    }

    protected override bool MentionRequiresOpenEndValue(IVariable variable, Mention mention)
    {
        bool requiresOpenEnd = false;
        // The mention argument is not used. Requirement comes from the open-end settings of the
        // variable's choice column, or from its row when there is no choice column.
        if (variable.HasOpenEnd)
        {
            ColumnChoice choiceColumn = Grid.FindChoiceColumnOfVariable(variable);
            if (choiceColumn != null)
            {
                // A choice marked as a soft prompt for this variable never forces its open end.
                requiresOpenEnd = choiceColumn.OpenEnd.TypeEnum != GridOpenEndType.None && choiceColumn.OpenEnd.EnforceOpenEnd && !Provider.IsSoftPromptChoice(variable, choiceColumn.Code);
            }
            else
            {
                VariableRow row = Grid.FindRowOfVariable(variable);
                if (row != null)
                {
                    requiresOpenEnd = row.OpenEnd.TypeEnum != GridOpenEndType.None && row.OpenEnd.EnforceOpenEnd;
                }
            }
        }
        return requiresOpenEnd;
    }

    private bool IsRowOpenEndRequired(IVariable variable)
    {
        VariableRow row = Grid.FindRowOfVariable(variable);
        if (row == null)
            return false;

        // Without a DisplayIf condition the row open end is always shown. With one, it counts only
        // when the condition evaluates true on the server.
        var IsRowOpenEndConditionEmpty = row.OpenEnd.DisplayIf == null || row.OpenEnd.DisplayIf.Conditions.Count() == 0;
        if (row.OpenEnd.EnforceOpenEnd)
        {
            if (IsRowOpenEndConditionEmpty || isClientSideLogicExecuted(variable.Question, row))
            {
                // True as soon as any variable in the row has a non-empty answer, with names
                // matched ignoring case. The open end is therefore demanded only once the row has
                // been answered, and false otherwise.
                var IsOpenEndEmpty = Grid.GetRowVariables(row).Select(v => new { variable = v, answer = (Answers ?? Enumerable.Empty<Answer>()).FirstOrDefault(a => string.Equals(a.VariableName, v.Name, StringComparison.InvariantCultureIgnoreCase)) }).Where(a => a.answer != null && !a.answer.IsEmpty).Select(a => true).FirstOrDefault();
                return IsOpenEndEmpty;
            }
        }
        return false;
    }

    private bool isClientSideLogicExecuted(IQuestion question, VariableRow row)
    {
        // Evaluation runs only if the DisplayIf could be prepared for the server. A failed
        // preparation makes the result false.
        return ClientSideSkipLogic.PrepareForServerEvaluation(row.OpenEnd.DisplayIf) && ExecuteClientSideLogic(row.OpenEnd.DisplayIf, question);
    }

    private bool IsRowAnswerRequired(IVariable variable)
    {
        var currentRow = Grid.FindRowOfVariable(variable);
        if (currentRow != null && currentRow.AnswerRequired)
        {
            var currentColumn = Grid.FindColumnOfVariable(variable);
            var disabledColumns = Grid.Columns
                .OfType<ChoiceVariableColumn>()
                .SelectMany(column =>
                    column.Choices ?? Enumerable.Empty<ColumnChoice>(),
                    (column, choice) => new { column, choice })
                .SelectMany(a =>
                    a.choice.DisableColumns ?? Enumerable.Empty<int>(),
                    (a, columnToDisable) => new { a, columnToDisable })
                .Where(a => a.columnToDisable == currentColumn.Position)
                .Join(Answers ?? Enumerable.Empty<Answer>(),
                    a => currentRow.VariableNames[a.a.column.Position].ToUpper(),
                    answer => answer.VariableName.ToUpper(),
                    (a, answer) => new { a, answer })
                .Where(a => a.answer.GetFirstMentionWithValue(a.a.a.choice.Code) != null)
                .Select(a => true)
                .DefaultIfEmpty(false);

            var choiceColumn = currentColumn as ChoiceVariableColumn;

            bool required = base.IsAnswerRequired(variable);
            // In projects using S2, a soft prompt also makes the variable required.
            if (RespondentContext.Current.Project.UseS2)
                required |= IsSoftPrompt(variable);

            // In a multi-column grid the column's own AnswerRequired must also be set.
            // Single-column grids and cells without a column rely on the row flag and the base
            // rule.
            if (((Grid.Columns.Count() == 1 || Grid.IsSingleColumnGridType || currentColumn == null || currentColumn.AnswerRequired) && required) && !disabledColumns.FirstOrDefault())
            {
                // The requirement is dropped when the variable's skip logic evaluates true, or
                // when its choice column has no choices.
                if ((variable.SkipLogic == null || !ExecuteClientSideLogic(variable.SkipLogic, variable.Question)) && (choiceColumn == null || choiceColumn.Choices.Length != 0))
                    return true;
            }
        }
        return false;
    }

    protected bool IsValidatingRowHeader(IVariable variable)
    {
        VariableRow currentRow = Grid.FindRowOfVariable(variable);
        VariableColumn currentColumn = Grid.FindColumnOfVariable(variable);
        return currentRow != null && currentColumn == null;
    }

    protected bool IsValidatingColumnHeader(IVariable variable)
    {
        VariableRow currentRow = Grid.FindRowOfVariable(variable);
        VariableColumn currentColumn = Grid.FindColumnOfVariable(variable);
        return currentRow == null && currentColumn == null;
    }

    private IEnumerable<AnswerError> ValidateColumnHeader(IVariable variable, Answer answer)
    {
        int? minimumLength = null;
        int? maximumLength = null;
        var errors = new List<AnswerError>();
        var choiceColumn = Grid.FindChoiceColumnOfVariable(variable);

        if (choiceColumn == null)
            return Enumerable.Empty<AnswerError>();

        // The open end is required only when the column enforces it and some answer already has a
        // mention with this column's choice code.
        var firstAnswer = Answers?.FirstOrDefault(a => a.GetFirstMentionWithValue(choiceColumn.Code) is not null);

        var isOpenEndRequired = (MentionRequiresOpenEndValue(variable, null) &&
                                 firstAnswer != null && !firstAnswer.IsEmpty
        );

        var mention = answer.GetFirstMention();

        if (isOpenEndRequired)
        {
            // A required but missing or empty open end returns IncompleteAnswer alone, without
            // length errors.
            if (mention == null || mention.OpenEnd.Length < 1)
            {
                return new[] { new AnswerError(MessageCodeType.IncompleteAnswer) };
            }
        }

        // A required open end defaults to a minimum of 1 and the class-wide maximum. An optional
        // one is length-checked only when text was entered and a MinLength is configured.
        if (isOpenEndRequired && mention != null)
        {
            minimumLength = choiceColumn.OpenEnd.MinLength ?? 1;
            maximumLength = choiceColumn.OpenEnd.MaxLength ?? DEFAULT_MAXIMUM_LENGTH;
        }
        else if (!isOpenEndRequired)
        {
            if (choiceColumn.OpenEnd.MinLength.HasValue &&
                mention != null && mention.OpenEnd.Length > 0)
            {
                minimumLength = choiceColumn.OpenEnd.MinLength.Value;
                maximumLength = choiceColumn.OpenEnd.MaxLength ?? DEFAULT_MAXIMUM_LENGTH;
            }
        }

        // Lengths are measured after ReplaceInvalidCharacters, and both minimum and maximum errors
        // can be reported together.
        if (minimumLength.HasValue && !ValidateMinCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd).Length, minimumLength.Value))
        {
            errors.Add(GetMinimumLengthError(minimumLength.Value));
        }
        if (maximumLength.HasValue && !ValidateMaxCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd).Length, maximumLength.Value))
        {
            errors.Add(GetMaximumLengthError(maximumLength.Value));
        }
        return errors;
    }

    private IEnumerable<AnswerError> ValidateRowHeader(IVariable variable, Answer answer)
    {
        int? minimumLength = null;
        int? maximumLength = null;
        var errors = new List<AnswerError>();

        var row = Grid.FindRowOfVariable(variable);
        if (row is null)
            return Enumerable.Empty<AnswerError>();
        // Requirement here follows the row rule: enforced, displayed, and some cell of the row
        // answered.
        var isOpenEndRequired = IsRowOpenEndRequired(variable);
        var mention = answer.GetFirstMention();

        if (isOpenEndRequired)
        {
            if (mention == null || mention.OpenEnd.Length < 1)
            {
                return new[] { new AnswerError(MessageCodeType.IncompleteAnswer) };
            }
        }

        if (isOpenEndRequired && mention != null)
        {
            minimumLength = row.OpenEnd.MinLength ?? 1;
            maximumLength = row.OpenEnd.MaxLength ?? DEFAULT_MAXIMUM_LENGTH;
        }
        else if (!isOpenEndRequired)
        {
            if (row.OpenEnd.MinLength.HasValue &&
                mention != null && mention.OpenEnd.Length > 0)
            {
                minimumLength = row.OpenEnd.MinLength ?? 1;
                maximumLength = row.OpenEnd.MaxLength ?? DEFAULT_MAXIMUM_LENGTH;
            }
        }

        // Unlike the maximum check, the minimum uses the trimmed text, so "  ab  " counts as 2
        // characters against a minimum of 3.
        if (minimumLength.HasValue && !ValidateMinCharacterLength(mention.OpenEnd.Trim().Length, minimumLength.Value))
        {
            errors.Add(GetMinimumLengthError(minimumLength.Value));
        }

        if (maximumLength.HasValue && !ValidateMaxCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd).Length, maximumLength.Value))
        {
            errors.Add(GetMaximumLengthError(maximumLength.Value));
        }
        return errors;
    }
}
