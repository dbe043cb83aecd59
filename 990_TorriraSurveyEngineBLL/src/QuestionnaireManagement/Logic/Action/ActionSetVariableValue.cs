/*
 * Sets a variable's answer for the respondent from a formula result or a recall-expanded literal,
 * and picks the loop row from an optional matrix index. The variable is looked up by id, and the
 * block of its question decides whether a requested row is valid. Values for date questions are
 * normalized. Formula results for computed variables are matched to a choice code.
 * QuestionAnswerModifierAction.UpdateRespondentAnswers then stores the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using System.Globalization;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class ActionSetVariableValue: QuestionAnswerModifierAction
    {
        #region Constructor

        public ActionSetVariableValue(IQuestionAction questionAction)
            : base(questionAction, typeof(SetVariableValueProperties))
        { }

        #endregion

        #region QuestionAction implementation
        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.SetVariableValue;
        }

        public override void Execute(ActionExecutionSource source)
        {
            // Row 1 is used when no MatrixIndex property is present.
            int row = 1;

            #region Getting the properties

            QuestionActionValueType valueType;
            if (!Enum.TryParse(GetProperty(SetVariableValueProperties.ValueType), out valueType))
            {
                throw new InvalidActionPropertyException(
                    SetVariableValueProperties.ValueType.ToString(),
                    GetProperty(SetVariableValueProperties.ValueType));
            }

            int variableId;
            IVariable variable;
            // A non-numeric id and an id with no matching variable raise the same exception.
            if (!int.TryParse(GetProperty(SetVariableValueProperties.VariableId), out variableId) ||
                (variable = source.Project.GetQuestionnaireDataProvider().GetVariable(variableId)) == null)
            {
                throw new InvalidActionPropertyException(
                    SetVariableValueProperties.VariableId.ToString(),
                    GetProperty(SetVariableValueProperties.VariableId));
            }

            SequenceBlock block = source.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(variable.QuestionId).GetBlock();
            // The index is recall-expanded. If it does not parse, the block is not looping, or the
            // value falls outside 1..MaxLoopSize, the session's current row for the block is used
            // instead. E.g. with MaxLoopSize 5, "3" gives row 3 and "7" gives the session row.
            if (TryGetProperty(SetVariableValueProperties.MatrixIndex) != null)
            {
                if (!int.TryParse(source.RecallEvaluator.TransformRecalls(GetProperty(SetVariableValueProperties.MatrixIndex)), out row) ||
                    !block.IsLooping || row < 1 || row > block.MaxLoopSize)
                {
                    row = source.RespondentSession.GetBlockMatrix(block.Id);
                }
            }

            #endregion

            string answerValue = GetAnswerValue(source, variable, valueType);
            // Date question answers are reformatted by DateTimeAnswerConverter; the test is on the
            // question type's name, and a variable with no question skips it.
            if (variable.Question?.Type.Name == "DateTimeAnswer")
                answerValue = DateTimeAnswerConverter.FormatStringValueAsDateTimeString(variable, answerValue);

            this.UpdateRespondentAnswers(source, variable, row, 1, answerValue, true, true, true);
            

            if (Evsano.Framework.Diagnostic.SurveyEngine.Tracer.IsEnabled)
            {
                Evsano.Framework.Diagnostic.SurveyEngine.Tracer.Add(new Evsano.Framework.Diagnostic.SurveyEngine.GenericTrace(source.Question.Id, source.Question.Name, "ActionSetVariableValueMessage", variable.Name, variable.Id, answerValue));
            }
        }

        /// <summary>
        /// Starts from the Value property, or an empty string when it is absent. Formulas are
        /// computed, formatted with invariant culture, then mapped to a choice code; other types
        /// only get recall expansion, so choice matching never applies to them.
        /// </summary>
        public string GetAnswerValue(ActionExecutionSource source, IVariable variable, QuestionActionValueType valueType)
        {
            string answerValue = TryGetProperty(SetVariableValueProperties.Value) ?? string.Empty;

            if (valueType == QuestionActionValueType.Formula)
            {
                answerValue = MatchChoiceCode(variable, RespondentContext.Current.Project.LogicProvider.Compute(answerValue, source.Question).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                answerValue = source.RecallEvaluator.TransformRecalls(answerValue);
            }

            return answerValue;
        }

        /// <summary>
        /// Applies only to computed variables with a choice list. An integer result is compared
        /// numerically with each choice value, and the choice's own text is returned. E.g. a result
        /// of "2" and a choice value "02" both parse to 2, so "02" is stored; "2.5" or a result
        /// with no match is returned unchanged.
        /// </summary>
        private string MatchChoiceCode(IVariable variable, string answerValue)
        {
            if (variable.VariableTypeEnum == VariableType.Computed)
            {
                if (variable.ChoiceList != null)
                {
                    if (int.TryParse(answerValue, out int numericAnswerValue))
                    {
                        // using equals to match choice code
                        var matchedChoice = variable.ChoiceList.Choices.FirstOrDefault(choice => int.TryParse(choice.Value, out int choiceValue) && choiceValue == numericAnswerValue);
                        if (matchedChoice != null)
                        {
                            return matchedChoice.Value;
                        }
                    }
                }
            }
            return answerValue;
        }

        public override IEnumerable<string> GetLogicTexts()
        {
            foreach (var text in base.GetLogicTexts())
            {
                yield return text;
            }

            // Yields null when the Value property is absent.
            yield return TryGetProperty(SetVariableValueProperties.Value);
        }

        #endregion
    }
}
