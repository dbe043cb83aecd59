using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    /// <summary>
    /// Represents a collection of actions to execute during a survey.
    /// </summary>
    public class SequenceActions : IEnumerable<QuestionAction>
    {
        /// <summary>
        /// Contains the actions to be executed.
        /// </summary>
        private List<QuestionAction> actions;
        /// <summary>
        /// Holds the same ComputeVariable instances that are in actions. It stays null until the
        /// first one is added, which is why HasVariableDefined checks for null.
        /// </summary>
        private List<ActionComputeVariable> computeVariablesActions;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceActions"/> class.
        /// </summary>
        /// <param name="questionActions">A collection of actions to execute, in no specific order.</param>
        public SequenceActions(IEnumerable<IQuestionAction> questionActions)
        {
            this.InitializeActions(questionActions);
        }

        /// <summary>
        /// Initializes all the actions defined in the sequence.
        /// </summary>
        /// <param name="questionActions">A collection of actions to initialize.</param>
        private void InitializeActions(IEnumerable<IQuestionAction> questionActions)
        {
            this.actions = new List<QuestionAction>();

            // Sorting by Position makes enumeration order the execution order. OrderBy is stable,
            // so actions with equal positions keep their input order.
            foreach (IQuestionAction questionAction in questionActions.OrderBy(action => action.Position))
            {
                switch (questionAction.Action)
                {
                    // The type None is built as a branch action, not skipped.
                    case QuestionActionType.None:
                        this.actions.Add(new ActionBranchTo(questionAction));
                        break;
                    case QuestionActionType.ComputeVariable:
                        AddComputeVariableAction(questionAction);
                        break;
                    case QuestionActionType.ExecuteSQL:
                        this.actions.Add(new ActionExecuteSQL(questionAction));
                        break;
                    case QuestionActionType.ExitSurvey:
                        this.actions.Add(new ActionExitSurvey(questionAction));
                        break;
                    case QuestionActionType.PanelistReward:
                        this.actions.Add(new ActionPanelistReward(questionAction));
                        break;
                    case QuestionActionType.Selection:
                        this.actions.Add(new ActionSelection(questionAction));
                        break;
                    case QuestionActionType.SendEmail:
                        this.actions.Add(new ActionSendEmail(questionAction));
                        break;
                    case QuestionActionType.SetLoopRow:
                        this.actions.Add(new ActionSetLoopRow(questionAction));
                        break;
                    case QuestionActionType.CreatePanelist:
                        this.actions.Add(new ActionCreatePanelist(questionAction));
                        break;
                    case QuestionActionType.SetPanelistData:
                        this.actions.Add(new ActionSetPanelistData(questionAction));
                        break;
                    case QuestionActionType.SetVariableValue:
                        this.actions.Add(new ActionSetVariableValue(questionAction));
                        break;
                    case QuestionActionType.ResumeLastSession:
                        this.actions.Add(new ActionResumeLastSession(questionAction));
                        break;
                    case QuestionActionType.ExecUrl:
                        this.actions.Add(new ActionExecUrl(questionAction));
                        break;
                    case QuestionActionType.ParseTextVariable:
                        this.actions.Add(new ActionParseTextVariable(questionAction));
                        break;
                    // Deprecated entries are dropped, so Count can be lower than the number of
                    // input actions.
                    case QuestionActionType.Deprecated:
                        break;
                    default:
                        // Any type without a case throws here, so each new QuestionActionType
                        // member needs its own case.
                        throw new NotImplementedException();
                }
            }
        }

        private void AddComputeVariableAction(IQuestionAction questionAction)
        {
            var action = new ActionComputeVariable(questionAction);

            if (this.computeVariablesActions == null)
            {
                this.computeVariablesActions = new List<ActionComputeVariable>();
            }

            // The action goes into both lists. It runs in position order with the others and also
            // supplies a name to VariableNames.
            this.actions.Add(action);
            this.computeVariablesActions.Add(action);
        }

        /// <summary>
        /// Creates an enumerator for all the actions defined to this sequence.
        /// </summary>
        /// <returns>An enumerator for the collection of <see cref="QuestionAction"/>.</returns>
        public IEnumerator<QuestionAction> GetEnumerator()
        {
            return this.actions.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.actions.GetEnumerator();
        }

        /// <summary>
        /// Gets a value indicating whether there is at least one action used to compute a variable.
        /// </summary>
        public bool HasVariableDefined
        {
            get { return this.computeVariablesActions != null && this.computeVariablesActions.Count > 0; }
        }

        /// <summary>
        /// Gets the name of each variable that is defined in the sequence.
        /// </summary>
        public IEnumerable<string> VariableNames
        {
            get
            {
                if (this.HasVariableDefined)
                {
                    foreach (var action in this.computeVariablesActions)
                    {
                        // This is evaluated lazily, while the caller enumerates. A ComputeVariable
                        // action without VarName throws MissingActionPropertyException at that
                        // point, not at construction.
                        yield return action.GetProperty(ComputeVariableProperties.VariableName);
                    }
                }
            }
        }

        public IEnumerable<QuestionAction> QuestionActions
        {
            get
            {
                // Returns the same list the enumerator walks, in position order.
                return this.actions;
            }
        }

        public int Count
        {
            get
            {
                return this.actions.Count;
            }
        }
    }
}
