using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    /// <summary>
    /// Represents an action that can be executed during a survey.
    /// This object only defines the action but does not execute it when required.
    /// The action execution is managed by the <see cref="ActionExecutor"/>
    /// </summary>
    public abstract class QuestionAction
    {
        /// <summary>
        /// Logic that is evaluated to determine whether the action should be executed or not.
        /// </summary>
        private ISkipLogicDefinition executionLogic;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionAction"/> class.
        /// </summary>
        /// <param name="questionAction">An entity that defines an action to execute at a given position and when a condition is met.</param>
        /// <param name="properties">The type of an enum containing all the required properties that must be contained within the data model.</param>
        public QuestionAction(IQuestionAction questionAction, Type properties)
        {
            this.Id = questionAction.Id;
            this.Position = questionAction.Position;

            // Without a condition, executionLogic stays null and IsExecutionConditionMet returns
            // true, so the action always runs.
            if (questionAction.ExecutionCondition != null)
            {
                this.executionLogic = SequenceSkipLogicFactory.CreateSkipLogic(questionAction.ExecutionCondition);
            }

            // The capacity is only a size hint. Properties whose names are not in the enum are
            // left out below.
            this.Properties = new Dictionary<string, string>(questionAction.Properties.Count());

            // With a null enum type no property is kept. Every GetProperty call then throws
            // MissingActionPropertyException, and TryGetProperty returns null.
            if (properties != null)
            {
                var providedProperties = Enum.GetNames(properties);

                foreach (var property in questionAction.Properties)
                {
                    // Only names of members of the given enum are kept; any others are dropped
                    // without error. Two properties with the same accepted name make
                    // Dictionary.Add throw ArgumentException.
                    if (providedProperties.Contains(property.Name))
                    {
                        this.Properties.Add(property.Name, property.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the unique identifier for this action.
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets the position of the action within a sequence of actions.
        /// </summary>
        public int Position { get; private set; }
        /// <summary>
        /// Gets the dictionary containing all the defined properties for this question action.
        /// </summary>
        private IDictionary<string, string> Properties { get; set; }

        public abstract QuestionActionType GetActionType();

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="source">The source from which the action is executed.</param>
        public abstract void Execute(ActionExecutionSource source);

        /// <summary>
        /// Evaluates if the action should be executed according to the defined logic of this action.
        /// </summary>
        /// <param name="respondentProvider">Access to data required by the <see cref="ActionExecutor"/> to create skip logic conditions.</param>
        /// <param name="quotaProvider">Access to data required by the <see cref="ActionExecutor"/> to create skip logic conditions.</param>
        /// <returns>True if all the execution condition is evaluated to true; otherwise, false.</returns>
        public virtual bool IsExecutionConditionMet(IParserRespondentProvider respondentProvider, IParserQuotasProvider quotaProvider)
        {
            return this.executionLogic == null
                || this.executionLogic.Execute(respondentProvider, quotaProvider);
        }
        public virtual bool IsInterruptingActionExecution { get { return false; } }

        /// <summary>
        /// Returns the property value corresponding to an enum
        /// </summary>
        /// <typeparam name="TEnum"> An enum containing the name of the property to query</typeparam>
        /// <param name="property">A value of TEnum that corresponds to the property to get</param>
        /// <returns>The value stored for the property</returns>
        public string GetProperty<TEnum>(TEnum property) where TEnum : struct
        {
            string propertyDefinition;

            // The key is the enum member's name from ToString, matching the names kept by the
            // constructor. A value with no named member, such as a cast integer, becomes digits
            // and is never found.
            if (this.Properties.TryGetValue(property.ToString(), out propertyDefinition))
            {
                return propertyDefinition;
            }

            throw new MissingActionPropertyException(property.ToString());
        }
        public string GetProperty<TEnum>(TEnum property, IRecallEvaluator evaluator, Func<string, RecallMode, RecallMode> getRecallMode = null) where TEnum : struct
        {
            var value = this.GetProperty<TEnum>(property);
            // Recalls are resolved in Brut mode unless getRecallMode returns another mode for a
            // given recall.
            return evaluator.TransformRecalls(value, RecallMode.Brut, getRecallMode);
        }
        public string TryGetProperty<TEnum>(TEnum property) where TEnum : struct
        {
            string propertyDefinition;

            if (!this.Properties.TryGetValue(property.ToString(), out propertyDefinition))
            {
                return null;
            }

            return propertyDefinition;
        }
        public string TryGetProperty<TEnum>(TEnum property, IRecallEvaluator evaluator, Func<string, RecallMode, RecallMode> getRecallMode = null) where TEnum : struct
        {
            // A missing property reaches TransformRecalls as null.
            var value = this.TryGetProperty<TEnum>(property);
            return evaluator.TransformRecalls(value, RecallMode.Brut, getRecallMode);
        }

        public virtual ActionLogicResult GetActionResult()
        {
            return ActionLogicResult.None;
        }
        public virtual IEnumerable<string> GetLogicTexts()
        {
            // This always yields exactly one element, and that element is null when no execution
            // condition is defined.
            yield return this.executionLogic?.ToString();
        }
    }
}
