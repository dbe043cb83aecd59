/*
 * Computes a value from a formula or a recall-expanded literal and stores it as the respondent's
 * answer to a variable looked up by name, on the current page's loop row. The stored value is
 * traced when tracing is on, and GetLogicTexts exposes the value expression alongside the base
 * texts.
 */
using System;
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using System.Globalization;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SurveyEngine.Parser;
using Evsano.Framework.Diagnostic.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class ActionComputeVariable : QuestionAction
    {
        #region Constructor

        public ActionComputeVariable(IQuestionAction questionAction)
            : base(questionAction, typeof(ComputeVariableProperties))
        { }

        #endregion

        #region QuestionAction implementation

        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.ComputeVariable;
        }

        /// <summary>
        /// Returns true regardless of the providers, so no condition of this action's own keeps it
        /// from running.
        /// </summary>
        public override bool IsExecutionConditionMet(IParserRespondentProvider respondentProvider, IParserQuotasProvider quotaProvider)
        {
            return true;
        }

        public override void Execute(ActionExecutionSource source)
        {
            #region Getting the properties

            string computedValue = string.Empty;
            string property = GetProperty(ComputeVariableProperties.Value);

            QuestionActionValueType valueType;
            // The value type key is read from SetVariableValueProperties; an unparsable value
            // throws with that key's name.
            if (!Enum.TryParse(GetProperty(SetVariableValueProperties.ValueType), out valueType))
            {
                throw new InvalidActionPropertyException(
                    SetVariableValueProperties.ValueType.ToString(),
                    GetProperty(SetVariableValueProperties.ValueType));
            }

            // Any value type other than Formula or Absolute leaves the stored value as an empty
            // string.
            if (valueType == QuestionActionValueType.Formula)
            {
                // Invariant culture keeps the numeric text independent of the server culture, e.g.
                // 1.5 stays "1.5" rather than "1,5".
                computedValue = RespondentContext.Current.Project.LogicProvider.Compute(property, source.Question).ToString(CultureInfo.InvariantCulture);
            }
            else if (valueType == QuestionActionValueType.Absolute)
            {
                computedValue = source.RecallEvaluator.TransformRecalls(property);
            }

            #endregion

            // The name is upper-cased before the id lookup, and the answer is stored under that
            // upper-case name.
            string variableName = GetProperty(ComputeVariableProperties.VariableName).ToUpper();
            int variableId = source.Project.QuestionnaireFlow.QuestionnaireSequence.GetVariableIdByName(variableName);
            // Without a current page the answer goes to row 1; otherwise it goes to the page's
            // matrix row.
            int rowNumber = RespondentContext.Current.CurrentPage != null ? RespondentContext.Current.CurrentPage.Matrix : 1;

            source.Project.Respondents.UpdateRespondentAnswers(null, new[]
                {
                    new Answer(variableId, variableName, rowNumber, computedValue)
                }, true, true);

            if (Tracer.IsEnabled)
            {
                Tracer.Add(new GenericTrace(source.Question.Id, source.Question.Name, "ActionComputeVariableMessage", variableName, variableId, computedValue));
            }
        }

        public override IEnumerable<string> GetLogicTexts()
        {
            foreach (var text in base.GetLogicTexts())
            {
                yield return text;
            }

            // The value expression is yielded after the base texts, so formula text is included
            // with the action's other logic.
            yield return GetProperty(ComputeVariableProperties.Value);
        }

        #endregion
    }
}
