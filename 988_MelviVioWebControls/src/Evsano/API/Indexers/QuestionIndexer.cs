/*
 * Turns one survey question into a flat list of searchable index entries, each built by
 * context.Questions.CreateIndexedQuestionProperty from an owner question, an IndexedObjectType, an
 * id and a display string. CreateIndexedQuestionProperties is the entry point: it gathers the
 * question's name, variables, texts, action logic, skip logic and choice texts. GetActionText and
 * GetSkipLogicText render actions and skip logic as readable strings. Grid questions also pass
 * through a GridWrapper, so that column, row and per-variable hide logic reach the same factory.
 * All lookups go through the one IQuestionnaireContext, which is held until Dispose clears it.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Model.SAT.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace Evsano.API.Indexers
{
    public class QuestionIndexer : IDisposable
    {
        /// <summary>
        /// Supplies the question and variable repositories and the survey's default language.
        /// Dispose sets it to null, after which any method that dereferences it throws
        /// NullReferenceException.
        /// </summary>
        private IQuestionnaireContext context;

        public QuestionIndexer(IQuestionnaireContext context)
        {
            this.context = context;
        }

        public void Dispose()
        {
            context = null;
        }

        /// <summary>
        /// Builds the list in a fixed order: the name, then one entry per variable, per text, per
        /// pre-load action and per post-answer action, then the skip-logic entry, then choice
        /// texts. Variable, text and action entries take their owner from each child's own Question
        /// property rather than from the question argument.
        /// </summary>
        public virtual List<IIndexedQuestionProperty> CreateIndexedQuestionProperties(IQuestion question)
        {
            var indexedQuestionProperties = new List<IIndexedQuestionProperty>()
            {
                context.Questions.CreateIndexedQuestionProperty(question, IndexedObjectType.QuestionName, question.Id, question.Name)
            };

            indexedQuestionProperties.AddRange(question.Variables.Select(o => context.Questions.CreateIndexedQuestionProperty(o.Question, IndexedObjectType.VariableName, o.Id, o.Name)));
            indexedQuestionProperties.AddRange(question.Texts.Select(o => context.Questions.CreateIndexedQuestionProperty(o.Question, IndexedObjectType.QuestionText, o.Id, o.Text)));

            indexedQuestionProperties.AddRange(question.PreLoadActions.Select(o => context.Questions.CreateIndexedQuestionProperty(o.Question, IndexedObjectType.QuestionPreLoadLogic, o.Id, GetActionText(o))));
            indexedQuestionProperties.AddRange(question.PostAnswerActions.Select(o => context.Questions.CreateIndexedQuestionProperty(o.Question, IndexedObjectType.QuestionPostAnswerLogic, o.Id, GetActionText(o))));

            // CreateIndexedSkipLogic returns null when the question has no skip logic, and that
            // null is still added, so the returned list can contain a null entry.
            indexedQuestionProperties.Add(CreateIndexedSkipLogic(question, IndexedObjectType.QuestionSkipLogic, question.SkipQuestionLogic));
         
            // CreateIndexedChoices is a lazy iterator that AddRange enumerates here, so the
            // default-language lookup and the choice text reads happen at this point.
            indexedQuestionProperties.AddRange(CreateIndexedChoices(question));

            // The group name check is an exact, case-sensitive string match.
            // CreateColumnRowIndexes returns nothing, so its entries go only to the context's
            // factory and are not part of this list.
            if (question.Type.QuestionTypeGroup.Name == "GridTypes")
            {
                CreateColumnRowIndexes(question);
            }

            return indexedQuestionProperties;
        }

        /// <summary>
        /// Serves both question-level and grid-level logic. A null skipLogic yields null, so grid
        /// callers can pass an absent HideIf directly.
        /// </summary>
        private IIndexedQuestionProperty CreateIndexedSkipLogic(IQuestion question, IndexedObjectType objectType, ISkipLogic skipLogic)
        {
            if (skipLogic == null)
            {
                return null;
            }

            return context.Questions.CreateIndexedQuestionProperty(question, objectType, skipLogic.Id, GetSkipLogicText(skipLogic));
        }

        /// <summary>
        /// Renders an action as a header and a type-specific detail joined by one space. The header
        /// concatenates, with no separators, the execution-condition text (already "(...) " or
        /// empty), the raw Condition (null formats as empty) and the action type's enum name. For
        /// example, a ComputeVariable action with free-text condition x&gt;1, no Condition,
        /// VariableName A and Expression B+1 gives "(x&gt;1) ComputeVariable A = B+1". Action types
        /// without a case leave the detail empty, so the result ends with a space.
        /// </summary>
        private string GetActionText(IQuestionAction action)
        {
            string text = "{0}{1}{2}";
            string text2 = GetSkipLogicText(action.ExecutionCondition);
            string text3 = action.Condition;
            string text4 = action.Action.ToString();
            text = string.Format(text, text2, text3, text4);
            string text5 = string.Empty;
            switch (action.Action)
            {
                case QuestionActionType.BranchTo:
                    {
                        text5 = action.GetPropertyValue(Enums.Actions.BranchToProperties.BranchTo);

                        int result = 0;
                        // A target that parses as an integer is treated as a question id and
                        // replaced by that question's name, except for SkipOnce branching, whose
                        // target is shown as stored.
                        if (action.GetPropertyValue(Enums.Actions.BranchToProperties.BranchToType) != Enums.QuestionActionBranchingType.SkipOnce.ToString() &&
                            int.TryParse(text5, out result))
                        {
                            try
                            {
                                // An id with no matching question keeps its numeric text instead
                                // of stopping the indexing.
                                text5 = context.Questions.GetById(result).Name;
                            }
                            catch (ItemNotFoundException) { }
                        }

                        break;
                    }

                case QuestionActionType.ComputeVariable:
                    {
                        string text6 = action.GetPropertyValue(Enums.Actions.ComputeVariableProperties.VariableName);
                        string text7 = action.GetPropertyValue(Enums.Actions.ComputeVariableProperties.Expression);
                        text5 = string.Format("{0} = {1}", text6, text7);
                        break;
                    }

                case QuestionActionType.ExitSurvey:
                    {
                        string text9 = action.GetPropertyValue(Enums.Actions.ExitSurveyProperties.RedirectURL);
                        string text10 = action.GetPropertyValue(Enums.Actions.ExitSurveyProperties.DispositionCode);

                        int result = 0;
                        // A numeric disposition code is shown by its DispositionCode name. The
                        // value is narrowed to byte first, so only its low eight bits reach the
                        // enum cast, and an undefined value prints as a number.
                        if (int.TryParse(text10, out result))
                        {
                            text10 = ((DispositionCode)((byte)result)).ToString();
                        }

                        // Without a redirect URL only the code is shown; otherwise the detail
                        // reads "url (code)".
                        if (string.IsNullOrWhiteSpace(text9))
                        {
                            text5 = text10;
                            break;
                        }

                        text5 = string.Format("{0} ({1})", text9, text10);
                        break;
                    }

                case QuestionActionType.PanelistReward:
                    text5 = string.Format(Resources.InlineTexts.ActionPointsReward, action.GetPropertyValue(Enums.Actions.PanelistRewardProperties.PointsToBeAwarded));
                    break;

                case QuestionActionType.SendEmail:
                    text5 = string.Format("To {0}", action.GetPropertyValue(Enums.Actions.SendEmailProperties.Recipient));
                    break;

                case QuestionActionType.SetLoopRow:
                    text5 = action.GetPropertyValue(Enums.Actions.SetLoopRowProperties.Row);
                    break;

                case QuestionActionType.SetVariableValue:
                    {
                        int result = 0;
                        string expression = action.GetPropertyValue(Enums.Actions.SetVariableValueProperties.Expression);
                        // The assignment is shown only when the id parses and the variable is
                        // found; otherwise the detail stays empty and the expression is dropped.
                        if (int.TryParse(action.GetPropertyValue(Enums.Actions.SetVariableValueProperties.VariableId), out result))
                        {
                            IVariable byId = context.Variables.GetById(result);
                            if (byId != null)
                            {
                                text5 = string.Format("{0} = {1}", byId.Name, expression);
                            }
                        }

                        break;
                    }

                case QuestionActionType.SetMultipleVariables:
                    // The detail is the count of entries in action.Properties, for example "3
                    // selections".
                    text5 = string.Format("{0} selections", action.Properties.Count());
                    break;

                case QuestionActionType.ExecuteSQL:
                    {
                        // An empty mapping property yields a default mapping object. Otherwise the
                        // stored JSON is deserialized, and its variable names are joined with ",
                        // ".
                        var actionExecuteSQLResultMapping = string.IsNullOrEmpty(action.GetPropertyValue(Enums.Actions.ExecuteSQLProperties.Mapping)) ?
                            new ActionExecuteSQLResultMapping() :
                            JsonConvert.DeserializeObject<ActionExecuteSQLResultMapping>(action.GetPropertyValue(Enums.Actions.ExecuteSQLProperties.Mapping));

                        text5 = string.Join(", ", actionExecuteSQLResultMapping.Mapping.Select(m => m.VariableName));
                        break;
                    }

                case QuestionActionType.ExecuteQueryBuilder:
                    text5 = string.Empty;
                    break;

                case QuestionActionType.ExecUrl:
                    text5 = string.Format("{0} {1}", Resources.Labels.SendRequestTo, action.GetPropertyValue(Enums.Actions.ExecUrlProperties.AddressUrl));
                    break;

                case QuestionActionType.ParseTextVariable:
                    {
                        int parseVariableFrom;

                        var resultSourceVariable = Int32.TryParse(action.GetPropertyValue(Enums.Actions.ParseTextVariableProperties.SourceVariableId), out parseVariableFrom);

                        int parseVariableInto;

                        var resultVariable = Int32.TryParse(action.GetPropertyValue(Enums.Actions.ParseTextVariableProperties.VariableId), out parseVariableInto);

                        // Both ids must parse before the label is formatted from the two
                        // variables' names.
                        if (resultSourceVariable && resultVariable)
                        {
                            text5 = string.Format(Resources.Labels.ParseTextVariableInto, context.Variables.GetById(parseVariableFrom).Name, context.Variables.GetById(parseVariableInto).Name);
                        }
                        break;
                    }
            }


            return string.Format("{0} {1}", text, text5);
        }

        /// <summary>
        /// Returns "(text) " with a trailing space, or an empty string when there is no logic or it
        /// is only whitespace. Free-text logic uses Syntax as written. Otherwise each condition's
        /// ToString is joined by the operator's enum name padded with spaces, so conditions c1 and
        /// c2 under an operator named OP give "(c1 OP c2) ".
        /// </summary>
        private string GetSkipLogicText(ISkipLogic skipLogic)
        {
            string text = string.Empty;
            if (skipLogic != null)
            {
                if (skipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.FreeText)
                {
                    text = skipLogic.Syntax;
                }
                else
                {
                    text = string.Join(" " + skipLogic.ConditionOperator.ToString() + " ", skipLogic.SkipLogicConditions.Select((ISkipLogicCondition o) => o.ToString()));
                }
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                return string.Format("({0}) ", text);
            }

            return string.Empty;
        }

        /// <summary>
        /// Yields one ChoiceText entry per choice of each variable that has both a ChoiceListId and
        /// a loaded ChoiceList, using the text in the survey's default language. A choice list
        /// referenced by several variables yields its choices once per variable.
        /// </summary>
        private IEnumerable<IIndexedQuestionProperty> CreateIndexedChoices(IQuestion question)
        {
            string defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            foreach (IVariable variable in question.Variables)
            {
                if (variable.ChoiceListId.HasValue && variable.ChoiceList != null)
                {
                    foreach (IChoice choice in variable.ChoiceList.Choices)
                    {
                        yield return context.Questions.CreateIndexedQuestionProperty(question, IndexedObjectType.ChoiceText, choice.Id, choice.Texts.GetText(defaultLanguage));
                    }
                }
            }
        }

        private void CreateColumnRowIndexes(IQuestion question)
        {
            // Walks the grid as GridWrapper lays it out for the default language. Column and row
            // texts are keyed by Position rather than an entity id, and only non-empty labels are
            // indexed. Each HideIf goes through CreateIndexedSkipLogic, which ignores nulls.
            var gridWrapper = new GridWrapper(this.context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);

            foreach (var column in gridWrapper.Columns)
            {
                if (!string.IsNullOrEmpty(column.Label))
                {
                    context.Questions.CreateIndexedQuestionProperty(question, IndexedObjectType.GridColumnText, column.Position, column.Label);
                }

                CreateIndexedSkipLogic(question, IndexedObjectType.GridColumnLogic, column.HideIf);

            }

            foreach (var row in gridWrapper.Rows)
            {
                if (!string.IsNullOrEmpty(row.Label))
                {
                    context.Questions.CreateIndexedQuestionProperty(question, IndexedObjectType.GridRowText, row.Position, row.Label);
                }

                if (!string.IsNullOrEmpty(row.RightLabel))
                {
                    context.Questions.CreateIndexedQuestionProperty(question, IndexedObjectType.GridRowRightText, row.Position, row.RightLabel);
                }

                if (!string.IsNullOrEmpty(row.LeftLabel))
                {
                    context.Questions.CreateIndexedQuestionProperty(question, IndexedObjectType.GridRowLeftText, row.Position, row.LeftLabel);
                }

                CreateIndexedSkipLogic(question, IndexedObjectType.GridRowLogic, row.HideIf);

                // For a VariableRow, each VariableHideIfs slot is indexed through the resolved
                // variable's own SkipLogic, not through the slot's value.
                if (row is VariableRow && ((VariableRow)row).VariableHideIfs != null && ((VariableRow)row).VariableHideIfs.Any())
                {
                    var variableRow = (VariableRow)row;
                    for (var i = 0; i != variableRow.VariableHideIfs.Length; i++)
                    {
                        // The id path is taken only when slot i is non-null, VariableIds has an
                        // index i and GetById returns a variable. Any other case falls back to
                        // VariableNames at i, and the slot is skipped when no name exists there or
                        // no variable has that name.
                        IVariable variable = null;
                        ////first use id if provided
                        if (variableRow.VariableHideIfs[i] == null || variableRow.VariableIds == null || variableRow.VariableIds.Length <= i || (variable = context.Variables.GetById(variableRow.VariableIds[i])) == null)
                        {
                            ////if ids are not usable,
                            ////fallback to available name
                            if (variableRow.VariableNames == null || variableRow.VariableNames.Length <= i)
                            {
                                continue;
                            }

                            variable = context.Variables.GetByName(variableRow.VariableNames[i]);

                            if (variable == null)
                            {
                                continue;
                            }
                        }

                        // A resolved variable without its own skip logic adds nothing.
                        var skipLogic = variable.SkipLogic;
                        if(skipLogic == null)
                        {
                            continue;
                        }

                        CreateIndexedSkipLogic(question, IndexedObjectType.GridVariableLogic, skipLogic);

                    }
                }
            }
        }
    }
}
