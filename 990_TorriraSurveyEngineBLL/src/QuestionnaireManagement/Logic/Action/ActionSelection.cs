/*
 * Assigns values to a set of questionnaire variables by picking among candidate selections from a
 * JSON definition. The definition is parsed once in the constructor, and the receiving variables
 * are resolved against the questionnaire on first execution. Both steps use double-checked locking
 * on one sync object so concurrent executions initialise them once. Each execution keeps the
 * selections whose inclusion formula passes and ranks them by priority, then score, then random
 * order. It gives the top entries, one per variable in variable order, to the answer builder, then
 * saves all answers together before updating strata.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Diagnostic.SurveyEngine;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web.Script.Serialization;


namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action {
    public class ActionSelection : QuestionAnswerModifierAction {
        private object sync = new object();
        /// <summary>
        /// Shared by every execution; after preparation its Variable entries also carry the
        /// resolved DBVariable.
        /// </summary>
        private SelectionDefinition selectionDefinition;
        /// <summary>
        /// Both flags are read outside and again inside the lock, so only the first caller does the
        /// work.
        /// </summary>
        private bool selectionLoaded;
        private bool receivingVariablesPrepared;

        public ActionSelection(IQuestionAction _questionAction)
            : base(_questionAction, typeof(SelectionProperties)) {
            // Loading in the constructor means a missing or empty JSONDefinition fails
            // construction rather than execution.
            LoadSelection();
        }

        public override QuestionActionType GetActionType() {
            return QuestionActionType.Selection;
        }

        public override void Execute(ActionExecutionSource source) {
            if (IsSelectionDefinitionValid()) {
                PrepareReceivingVariables(source);

                // ToList evaluates the formulas and shuffle once, and Take keeps at most one
                // selection per variable. For example, 3 variables and 5 valid selections keep the
                // top 3, while 2 valid selections leave the third variable empty.
                ExecuteVariableValueSelection(DetermineValidSelection(source)
                                                    .Take(selectionDefinition.Variables.Count)
                                                    .ToList()
                                                    .GetEnumerator(), source);
            }
        }

        private void LoadSelection() {
            if (!selectionLoaded) {
                lock (sync) {
                    if (!selectionLoaded) {
                        string definitionSerialized = GetProperty<SelectionProperties>(SelectionProperties.JSONDefinition);
                        if (string.IsNullOrEmpty(definitionSerialized))
                            throw new MissingActionPropertyException(SelectionProperties.JSONDefinition.ToString());

                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        selectionDefinition = serializer.Deserialize<SelectionDefinition>(definitionSerialized);

                        //Perform operation on selection definition
                        //replace empty score formula with default value
                        foreach (SelectionDefinition.Selection selection in selectionDefinition.Selections.Where(s => string.IsNullOrEmpty(s.ScoreFormula))) {
                            // A missing score formula becomes the constant 1, so such selections
                            // tie on score and fall through to the random order.
                            selection.ScoreFormula = "1";
                        }

                        selectionLoaded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only for a null definition; empty variable or selection lists throw
        /// instead.
        /// </summary>
        private bool IsSelectionDefinitionValid() {
            if (selectionDefinition != null) {
                if (selectionDefinition.Variables.Count == 0) {
                    throw new InvalidActionPropertyException("##ActionSelection_NoVariablesDefined##", "");
                }
                if (selectionDefinition.Selections.Count == 0) {
                    throw new InvalidActionPropertyException("##ActionSelection_NoSelectionsDefined##", "");
                }
                return true;
            }
            return false;

        }


        private void PrepareReceivingVariables(ActionExecutionSource source) {
            if (!receivingVariablesPrepared) {
                lock (sync) {
                    if (!receivingVariablesPrepared) {
                        IQuestionnaireDataProvider provider = source.Project.GetQuestionnaireDataProvider();
                        foreach (SelectionDefinition.Variable receivingVariable in selectionDefinition.Variables) {
                            receivingVariable.DBVariable = provider.GetVariable(receivingVariable.VariableName);
                            if (receivingVariable.DBVariable == null) {
                                // Any unknown variable name aborts execution. The prepared flag
                                // stays false, so the lookups are retried on the next execution.
                                throw new ActionExecutionFailedException(GetActionType());
                            }
                        }
                        receivingVariablesPrepared = true;
                    }
                }
            }
        }


        private IEnumerable<SelectionDefinition.Selection> DetermineValidSelection(ActionExecutionSource source) {
            // Seed is the action Id plus the current millisecond (0–999), e.g. Id 12 at 345 ms
            // gives 357.
            Random random = new Random(Id + DateTime.Now.Millisecond);

            // Each OrderBy re-sorts stably, so the last key, priority, is primary, score breaks
            // priority ties and the random key breaks score ties.
            IEnumerable<SelectionDefinition.Selection> validSelection = selectionDefinition.Selections
                        .Where(s => source.Project.LogicProvider.ExecuteAdvanced(s.InclusionFormula, source.Question))
                        .OrderBy(s => random.Next())
                        .OrderByDescending(s => source.Project.LogicProvider.Compute(s.ScoreFormula, source.Question))
                        .OrderByDescending(s => {
                            // TryParse leaves 0 on failure, so an empty or non-numeric priority
                            // ranks as 0.
                            int priority;
                            int.TryParse(s.Priority, out priority);
                            return priority;
                        });

            return validSelection;
        }

        private void ExecuteVariableValueSelection(IEnumerator<SelectionDefinition.Selection> selections, ActionExecutionSource source) {
            // Keyed by variable id, so definition entries that target the same variable share one
            // Answer object and are saved once.
            Dictionary<int, Answer> variablesAnswer = new Dictionary<int, Answer>();

            foreach (SelectionDefinition.Variable variable in selectionDefinition.Variables) {
                //Determine assignation matrix
                int assignationMatrixIndex;
                // A variable whose matrix is out of range is skipped and does not consume a
                // selection, leaving it for the next variable.
                if (TryDetermineAssignationMatrix(variable.DBVariable.QuestionId, source, out assignationMatrixIndex)) {
                    if (selections.MoveNext()) {
                        AssignVariable(variablesAnswer, source, variable, selections.Current, assignationMatrixIndex);
                    } else {
                        AssignVariable(variablesAnswer, source, variable, null, assignationMatrixIndex);
                    }
                }
            }

            source.Project.Respondents.UpdateRespondentAnswers(null, variablesAnswer.Values, false, true);

            // Strata are updated for every variable in the definition, including those skipped
            // above.
            source.Project.Respondents.UpdateRespondentStrata(selectionDefinition.Variables.Select(v => v.VariableName));
        }


        private bool TryDetermineAssignationMatrix(int questionId, ActionExecutionSource source, out int matrixIndex) {
            matrixIndex = 1;
            // The matrix is accepted only if it is 1 for a non-looping block, or within
            // 1..MaxLoopSize for a looping one; with MaxLoopSize 5, matrices 0 and 6 are rejected.
            SequenceBlock questionBlock = source.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(questionId).GetBlock();

            //Transform
            string matrixMappingProperty = GetProperty<SelectionProperties>(SelectionProperties.MatrixMapping);
            // A literal integer such as "3" is used directly. "[$ROW]", or text that is still not
            // an integer after recalls, falls back to the respondent's current matrix for the
            // block; a recall resolving to "2" gives 2.
            if (!int.TryParse(matrixMappingProperty, out matrixIndex)) {
                if (matrixMappingProperty.Equals("[$ROW]", StringComparison.InvariantCultureIgnoreCase)
                        || !int.TryParse(source.RecallEvaluator.TransformRecalls(GetProperty<SelectionProperties>(SelectionProperties.MatrixMapping)), out matrixIndex)) {
                    matrixIndex = source.RespondentSession.GetBlockMatrix(questionBlock.Id);
                }
            }

            // Verify mapped matrix does match with target variable allowed matrix index
            return ((!questionBlock.IsLooping && matrixIndex == 1)
                    || (questionBlock.IsLooping && matrixIndex > 0 && matrixIndex <= questionBlock.MaxLoopSize));
        }

        private void AssignVariable(Dictionary<int, Answer> variablesAnswer, ActionExecutionSource source, SelectionDefinition.Variable variable, SelectionDefinition.Selection selection, int matrixIndex) {
            Answer answer;
            // The answer is fetched once per variable from stored data for this respondent and
            // matrix. If nothing is stored it starts empty, and a System variable stored as a
            // non-system answer is converted first.
            if (!variablesAnswer.TryGetValue(variable.DBVariable.Id, out answer)) {
                answer = source.Project.Respondents.DataManager.GetAnswer(source.RespondentSession.Respondent.Id, variable.DBVariable, matrixIndex);
                if (answer == null) {
                    answer = AnswerFactory.CreateEmptyAnswer(variable.DBVariable, matrixIndex);
                } else if ((variable.DBVariable.VariableTypeEnum == VariableType.System) && !(answer is SystemAnswer)) {
                    answer = AnswerFactory.CreateSystemAnswer(variable.DBVariable, answer);
                }
                variablesAnswer.Add(variable.DBVariable.Id, answer);
            }

            string value = "";

            // A null selection, meaning the valid selections ran out, writes an empty value.
            if (selection != null) {
                value = selection.Value;
            }

            SetVariableAnswer(answer, variable.DBVariable, matrixIndex, variable.Mention, value, false);


            if (Tracer.IsEnabled) {
                Tracer.Add(new GenericTrace(source.Question.Id, source.Question.Name, "ActionSelectionMessage", variable.DBVariable.Name, variable.DBVariable.Id, value, variable.Mention));
            }
        }



        /// <summary>
        /// Yields the base texts followed by each selection's inclusion and score formula; score
        /// formulas include the "1" defaults filled in at load.
        /// </summary>
        public override IEnumerable<string> GetLogicTexts() {
            foreach (string text in base.GetLogicTexts()) {
                yield return text;
            }
            foreach (SelectionDefinition.Selection selection in selectionDefinition.Selections) {
                yield return selection.InclusionFormula;
                yield return selection.ScoreFormula;
            }
        }
    }
}
