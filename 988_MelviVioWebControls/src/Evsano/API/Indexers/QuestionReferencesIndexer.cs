/*
 * Collects, for one question, a list of index entries pointing at the other questions its settings
 * and logic depend on. Each entry is tagged with a ReferenceObjectType saying where the dependency
 * comes from. CreateIndexedQuestionReferences is the single entry point. It runs a fixed series of
 * private collectors over synchronization settings, skip and ask logic, preload and post-answer
 * actions, choice, row and column eliminations, and grid column and row settings. Every collector
 * reads variables, questions and skip logic through the shared context and builds entries with
 * context.Questions.CreateIndexedQuestionReference, so the context must be set until Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.Model.SAT.Enums;
using MelviVio.Web.Controls.Grids;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using MelviVio.Web.Controls;
using Evsano.Framework;
using Newtonsoft.Json;

namespace Evsano.API.Indexers
{
    /// <summary>
    /// Builds dependency references for a question through the injected questionnaire context; one
    /// instance can index many questions in turn.
    /// </summary>
    public class QuestionReferencesIndexer : IDisposable
    {
        /// <summary>
        /// The only state; every collector reads variables, questions, skip logic and the
        /// questionnaire version through it.
        /// </summary>
        IQuestionnaireContext context;
        public QuestionReferencesIndexer(IQuestionnaireContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Drops the context reference; the collectors all dereference context, so the indexer is
        /// not meant to be used after this.
        /// </summary>
        public void Dispose()
        {
            this.context = null;
        }

        /// <summary>
        /// Returns every reference found for the question, in the order the collectors run, with
        /// duplicates kept if the same target is reached twice.
        /// </summary>
        public virtual List<IIndexedQuestionReference> CreateIndexedQuestionReferences(IQuestion question)
        {
            var returnValue = new List<IIndexedQuestionReference>();

            // Each synchronization setting yields exactly one element, and that element is null
            // when the setting is missing or 0; the null is added as is, so the list can hold up
            // to three null entries.
            returnValue.Add(CreateQuestionSynchronizationReferences(question, "RandomizationSynchronizedQuestionId", ReferenceObjectType.QuestionRandomizationSynchronizedWith));
            returnValue.Add(CreateQuestionSynchronizationReferences(question, "RowRandomizationSyncQuestionId", ReferenceObjectType.QuestionRowRandomizationSynchronizedWith));
            returnValue.Add(CreateQuestionSynchronizationReferences(question, "ColumnRandomizationSyncQuestionId", ReferenceObjectType.QuestionColumnRandomizationSynchronizedWith));

            // The lazy sequences are enumerated by AddRange right here, so the context is queried
            // at this point.
            returnValue.AddRange(CreateExecutionConditionsReferences(question, question.SkipQuestionLogic, ReferenceObjectType.QuestionSkipLogicCondition));
            returnValue.AddRange(CreateExecutionConditionsReferences(question, question.AskQuestionLogic, ReferenceObjectType.QuestionAskLogicCondition));

            // The same collector serves preload and post-answer actions; only the four reference
            // types passed in tell the two sources apart.
            CreateQuestionPreloadPostActionLogicReferences(question, question.PreLoadActions, returnValue, ReferenceObjectType.QuestionPreloadLogicBranchToReference, ReferenceObjectType.QuestionPreloadLogicSetLoopRowVariable,
                ReferenceObjectType.QuestionPreloadLogicSetVariableValue, ReferenceObjectType.QuestionPreloadLogicExecutionCondition);
            CreateQuestionPreloadPostActionLogicReferences(question, question.PostAnswerActions, returnValue, ReferenceObjectType.QuestionPostAnswerLogicBranchToReference, ReferenceObjectType.QuestionPostAnswerLogicSetLoopRowVariable,
                ReferenceObjectType.QuestionPostAnswerLogicSetVariableValue, ReferenceObjectType.QuestionPostAnswerLogicExecutionCondition);
            
            // The six elimination settings are comma-separated variable-name lists on the question
            // itself; each pair covers the answered and not-answered case for choices, rows and
            // columns.
            CreateEliminationReferences(question, returnValue, "EliminateChoicesIfVariablesAnswered", ReferenceObjectType.QuestionEliminateChoicesIfAnswered);
            CreateEliminationReferences(question, returnValue, "EliminateChoicesIfVariablesNotAnswered", ReferenceObjectType.QuestionEliminateChoicesIfNotAnswered);

            CreateEliminationReferences(question, returnValue, "RowEliminationIfVariablesAnswered", ReferenceObjectType.QuestionEliminateRowsIfAnswered);
            CreateEliminationReferences(question, returnValue, "RowEliminationIfVariablesNotAnswered", ReferenceObjectType.QuestionEliminateRowsIfNotAnswered);

            CreateEliminationReferences(question, returnValue, "ColumnEliminationIfVariablesAnswered", ReferenceObjectType.QuestionEliminateColumnsIfAnswered);
            CreateEliminationReferences(question, returnValue, "ColumnEliminationIfVariablesNotAnswered", ReferenceObjectType.QuestionEliminateColumnsIfNotAnswered);


            // These two collectors run for every question type, not only grids, and each builds
            // its own GridWrapper.
            CreateColumnsEliminateChoicesReferences(question, returnValue);
            CreateColumnsMinMaxValuesReferences(question, returnValue);

            // Column and row hide-if logic is only indexed when the question type belongs to the
            // group named "GridTypes".
            if (question.Type.QuestionTypeGroup.Name == "GridTypes")
            {
                CreateColumnsRowsHideIfReferences(question, returnValue);
            }

            return returnValue;
        }


        /// <summary>
        /// Indexes hide-if conditions on grid columns and rows, plus per-variable hide logic on
        /// rows that are VariableRow instances.
        /// </summary>
        private void CreateColumnsRowsHideIfReferences(IQuestion question, List<IIndexedQuestionReference> references)
        {
            // The wrapper is built with the survey's default language, so columns and rows are
            // read as they appear in that language.
            GridWrapper wrapper = new GridWrapper(context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);
            foreach (var column in wrapper.Columns)
            {
                references.AddRange(CreateExecutionConditionsReferences(question, column.HideIf, ReferenceObjectType.QuestionColumnsHideIf));
            }

            foreach (var row in wrapper.Rows)
            {
                references.AddRange(CreateExecutionConditionsReferences(question, row.HideIf, ReferenceObjectType.QuestionRowsHideIf));

                if (row is VariableRow && ((VariableRow)row).VariableHideIfs != null && ((VariableRow)row).VariableHideIfs.Length > 0)
                {
                    VariableRow vrow = (VariableRow)row;
                    // VariableHideIfs, VariableIds and VariableNames are read with the same index
                    // i, so they are treated as parallel arrays.
                    for (int i = 0; i != vrow.VariableHideIfs.Length; i++)
                    {
                        IVariable variable = null;

                        // A non-null entry only marks that the variable at i has hide logic; the
                        // references are taken from that variable's own SkipLogic, not from this
                        // entry.
                        if (vrow.VariableHideIfs[i] != null)
                        {
                            // The variable is looked up by id first and by name only when the id
                            // array is null or the id lookup finds nothing; if both fail the slot
                            // is skipped.
                            if (vrow.VariableIds == null || (variable = context.Variables.GetById(vrow.VariableIds[i])) == null)
                            {
                                if (vrow.VariableNames == null || (variable = context.Variables.GetByName(vrow.VariableNames[i])) == null)
                                    continue;
                            }

                            if (variable.SkipLogic != null)
                                references.AddRange(CreateExecutionConditionsReferences(question, variable.SkipLogic, ReferenceObjectType.QuestionVariableHideIf));
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Indexes columns whose MinValue or MaxValue setting names a variable, pointing at the
        /// question that owns it.
        /// </summary>
        private void CreateColumnsMinMaxValuesReferences(IQuestion question, List<IIndexedQuestionReference> references)
        {
            GridWrapper wrapper = new GridWrapper(context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);

            foreach (var column in wrapper.Columns)
            {
                var minvalue = column.GetColumnTypeSettingValue<string>("MinValue");
                var maxValue = column.GetColumnTypeSettingValue<string>("MaxValue");

                // Empty or missing settings are skipped; only non-empty text reaches the lookup.
                if (minvalue != null && !minvalue.Equals(string.Empty))
                {
                    // Brackets are removed before lookup, so "[Q5_1]" becomes "Q5_1"; a value with
                    // no matching variable, such as a plain number, adds nothing.
                    minvalue = minvalue != null ? minvalue.Replace("[", "").Replace("]", "") : string.Empty;

                    var minv = context.Variables.GetByName(minvalue);
                    if (minv != null)
                    {
                        // The reference id is 0 because a column setting has no condition or
                        // action id of its own.
                        references.Add(context.Questions.CreateIndexedQuestionReference(question, minv.Question, 0, ReferenceObjectType.QuestionColumnMinValue));
                    }
                }


                if (maxValue != null && !maxValue.Equals(string.Empty))
                {
                    maxValue = maxValue != null ? maxValue.Replace("[", "").Replace("]", "") : string.Empty;

                    var maxv = context.Variables.GetByName(maxValue);
                    if (maxv != null)
                    {
                        references.Add(context.Questions.CreateIndexedQuestionReference(question, maxv.Question, 0, ReferenceObjectType.QuestionColumnMaxValue));
                    }
                }
            }
        }

        /// <summary>
        /// Indexes per-column choice eliminations, whose settings hold advanced logic text instead
        /// of the plain comma list used at question level.
        /// </summary>
        private void CreateColumnsEliminateChoicesReferences(IQuestion question, List<IIndexedQuestionReference> references)
        {
            GridWrapper wrapper = new GridWrapper(context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);

            foreach (var column in wrapper.Columns)
            {
                var answeredEc = column.GetColumnTypeSettingValue<string>("EliminateChoicesIfVariablesAnswered");
                var notanAnsweredEC = column.GetColumnTypeSettingValue<string>("EliminateChoicesIfVariablesNotAnswered");

                if (answeredEc != null && !answeredEc.Equals(string.Empty))
                {
                    // GetAdvancedLogicVariables extracts the variables named in the logic text;
                    // variables belonging to this question are filtered out below.
                    List<IVariable> variable = context.SkipLogics.GetAdvancedLogicVariables(answeredEc).ToList();

                    foreach (var var in variable)
                    {
                        if (var.QuestionId != question.Id)
                        {
                            references.Add(context.Questions.CreateIndexedQuestionReference(question, var.Question, 0, ReferenceObjectType.QuestionColumnChoicesEliminateIfAnswered));
                        }
                    }
                }

                if (notanAnsweredEC != null && !notanAnsweredEC.Equals(string.Empty))
                {
                    List<IVariable> variable = context.SkipLogics.GetAdvancedLogicVariables(notanAnsweredEC).ToList();

                    foreach (var var in variable)
                    {
                        if (var.QuestionId != question.Id)
                        {
                            references.Add(context.Questions.CreateIndexedQuestionReference(question, var.Question, 0, ReferenceObjectType.QuestionColumnChoicesEliminateIfNotAnswered));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a comma-separated list of variable names from the given question setting and adds
        /// a reference for each one owned by another question.
        /// </summary>
        private void CreateEliminationReferences(IQuestion question, List<IIndexedQuestionReference> references, string webControlSetting, ReferenceObjectType objectType)
        {
            string answeredEliminations = question.GetSetting<string>(webControlSetting);

            if (answeredEliminations != null)
            {
                // Pieces are used exactly as split, so "A,B" looks up "A" and "B", while "A, B"
                // looks up " B" with its leading space.
                string[] variableNames = answeredEliminations.Split(',');

                foreach (var varname in variableNames)
                {
                    IVariable variable = context.Variables.GetByName(varname);
                    // Unknown names and variables of this same question are both skipped silently.
                    if (variable != null && variable.QuestionId != question.Id)
                        references.Add(context.Questions.CreateIndexedQuestionReference(question, variable.Question, 0, objectType));
                }
            }
        }


        /// <summary>
        /// Indexes each action's targets according to its type and then, for every action, its
        /// execution condition, with the four reference types distinguishing preload from
        /// post-answer use.
        /// </summary>
        private void CreateQuestionPreloadPostActionLogicReferences(IQuestion question, IEnumerable<IQuestionAction> actions, List<IIndexedQuestionReference> references, ReferenceObjectType branchToType, ReferenceObjectType setLoopRowType, ReferenceObjectType setVariableValueType, ReferenceObjectType executionConditionType)
        {

            foreach (IQuestionAction action in actions)
            {
                switch (action.Action)
                {
                    case QuestionActionType.BranchTo:
                        // A branch to survey completion has no target question, so only other jump
                        // types produce a reference.
                        String jumpToValue = action.GetPropertyValue<Enums.Actions.BranchToProperties>(Enums.Actions.BranchToProperties.JumpToValueType);
                        if (jumpToValue != QuestionActionBranchingType.AskSurveyComplete.ToString())
                        {
                            // Int32.Parse throws if the stored question id is missing or not
                            // numeric; the action's own id is kept on the reference so it can be
                            // traced to the action.
                            int questionId = Int32.Parse(action.GetPropertyValue<Enums.Actions.BranchToProperties>(Enums.Actions.BranchToProperties.QuestionIdToBranchTo));
                            IQuestion branchedQuestion = context.Questions.GetById(questionId);
                            references.Add(context.Questions.CreateIndexedQuestionReference(question, branchedQuestion, action.Id, branchToType));
                        }
                        break;
                    case QuestionActionType.SetLoopRow:
                        {
                            // The value-selection type is read through the
                            // SetVariableValueProperties key even for a SetLoopRow action, and an
                            // empty value defaults to AdvancedSkipLogic.
                            var valueSpValue = action.GetPropertyValue<Enums.Actions.SetVariableValueProperties>(Enums.Actions.SetVariableValueProperties.VariableValueSelectionType);
                            // Enum.Parse throws on a name that is not a QuestionActionValueType
                            // member.
                            var spVariableValueType = (!string.IsNullOrEmpty(valueSpValue) ? ((QuestionActionValueType)System.Enum.Parse(typeof(QuestionActionValueType), valueSpValue)) : QuestionActionValueType.AdvancedSkipLogic);

                            // Only a looping-response selection names a roster variable; other
                            // selection types add nothing for this action apart from its execution
                            // condition.
                            if (spVariableValueType == QuestionActionValueType.LoopingResponse)
                            {
                                string loopingRoster = action.GetPropertyValue<Enums.Actions.SetLoopRowProperties>(Enums.Actions.SetLoopRowProperties.LoopingRoster);
                                // "[Roster1]" becomes "Roster1"; a null property becomes empty and
                                // is then skipped.
                                loopingRoster = loopingRoster != null ? loopingRoster.Replace("[", "").Replace("]", "") : string.Empty;

                                if (loopingRoster != string.Empty)
                                {
                                    IVariable variable = context.Variables.GetByName(loopingRoster);
                                    if (variable != null)
                                    {
                                        references.Add(context.Questions.CreateIndexedQuestionReference(question, variable.Question, 0, setLoopRowType));
                                    }
                                }
                            }
                        }
                        break;
                    case QuestionActionType.SetVariableValue:
                        {
                            // A set-variable action can reference a source variable by id and also
                            // variables named in its value logic; both are indexed under the same
                            // reference type.
                            var sourceVariableID = action.GetPropertyValue<Enums.Actions.SetVariableValueProperties>(Enums.Actions.SetVariableValueProperties.SourceVariableId);
                            // TryParse skips non-numeric ids instead of throwing, unlike the
                            // branch case above.
                            if (!String.IsNullOrEmpty(sourceVariableID) && Int32.TryParse(sourceVariableID, out int sourcevariableid))
                            {
                                var sourcevariable = context.Variables.GetById(Convert.ToInt32(sourcevariableid));
                                if (sourcevariable != null && sourcevariable.QuestionId != question.Id)
                                {
                                    references.Add(context.Questions.CreateIndexedQuestionReference(question, sourcevariable.Question, 0, setVariableValueType));
                                }
                            }

                            var valueSpValue = action.GetPropertyValue<Enums.Actions.SetVariableValueProperties>(Enums.Actions.SetVariableValueProperties.VariableValueSelectionType);
                            var spVariableValueType = (!string.IsNullOrEmpty(valueSpValue) ? ((QuestionActionValueType)System.Enum.Parse(typeof(QuestionActionValueType), valueSpValue)) : QuestionActionValueType.AdvancedSkipLogic);

                            // Only AdvancedSkipLogic value selection carries logic text whose
                            // variables are extracted.
                            if (spVariableValueType == QuestionActionValueType.AdvancedSkipLogic)
                            {
                                var variableSkipLogic = action.GetPropertyValue<Enums.Actions.SetVariableValueProperties>(Enums.Actions.SetVariableValueProperties.ValueSkipLogic);
                                if (variableSkipLogic != string.Empty)
                                {
                                    List<IVariable> variables = context.SkipLogics.GetAdvancedLogicVariables(variableSkipLogic).ToList();

                                    foreach (var var in variables)
                                    {
                                        if (var.QuestionId != question.Id)
                                        {
                                            references.Add(context.Questions.CreateIndexedQuestionReference(question, var.Question, 0, setVariableValueType));
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Runs after the switch, so every action, including types the switch ignores, has
                // its execution condition indexed.
                references.AddRange(CreateExecutionConditionsReferences(question, action.ExecutionCondition, executionConditionType));
            }
        }

        /// <summary>
        /// Returns the reference for one synchronization setting, or null when none is configured.
        /// </summary>
        private IIndexedQuestionReference CreateQuestionSynchronizationReferences(IQuestion question, string controlSetting, ReferenceObjectType objectType)
        {
            var synchronizedQuestionId = question.GetSetting<int?>(controlSetting);
            // Both a missing setting and the value 0 mean no synchronized question.
            if (synchronizedQuestionId != null && synchronizedQuestionId != 0)
            {
                var synchronizedQuestion = context.Questions.GetById(synchronizedQuestionId.Value);
                return context.Questions.CreateIndexedQuestionReference(question, synchronizedQuestion, 0, objectType);
            }
            return null;
        }

        /// <summary>
        /// Yields references lazily for the variables a skip-logic block evaluates; null logic
        /// yields an empty sequence.
        /// </summary>
        private IEnumerable<IIndexedQuestionReference> CreateExecutionConditionsReferences(IQuestion question, ISkipLogic logic, ReferenceObjectType referenceType)
        {
            if (logic != null)
            {
                // Visual logic is walked condition by condition, and each reference keeps its
                // condition's id; any other syntax type is parsed from its text and gets id 0.
                if (logic.SkipLogicSyntaxType == SkipLogicSyntaxType.Visual)
                {
                    foreach (ISkipLogicCondition condition in logic.SkipLogicConditions)
                    {
                        // Conditions on this question's own variables are not dependencies on
                        // another question and are skipped.
                        if (condition.VariableToEvaluate.QuestionId != question.Id)
                        {
                            yield return context.Questions.CreateIndexedQuestionReference(question, condition.VariableToEvaluate.Question, condition.Id, referenceType);
                        }
                    }
                }
                else
                {
                    // Advanced syntax is stored as text, so its variables are found by parsing
                    // logic.Syntax.
                    IEnumerable<IVariable> variables = context.SkipLogics.GetAdvancedLogicVariables(logic.Syntax);
                    foreach (IVariable variable in variables)
                    {
                        if (variable.QuestionId != question.Id)
                        {
                            yield return context.Questions.CreateIndexedQuestionReference(question, variable.Question, 0, referenceType);
                        }
                    }
                }
            }
        }

    }
}
