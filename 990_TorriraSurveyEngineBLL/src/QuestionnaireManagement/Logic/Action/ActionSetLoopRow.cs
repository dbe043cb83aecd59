/*
 * Sets which row of a looping block the respondent is on. The row is stored in the respondent
 * session and, during a preload action, also on the current page when that page belongs to the
 * block. Tracing reports the block and row whether or not anything was set.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class ActionSetLoopRow: QuestionAction
    {
        #region Constructor

        public ActionSetLoopRow(IQuestionAction questionAction)
            :base(questionAction, typeof(SetLoopRowProperties))
        {}

        #endregion

        #region QuestionAction implementation

        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.SetLoopRow;
        }

        public override void Execute(ActionExecutionSource source)
        {
            #region Getting the properties

            int loopId;
            // The block id is parsed as written, while the row below goes through recall
            // transformation first, so it can come from a recalled value.
            if (!int.TryParse(GetProperty(SetLoopRowProperties.BlockId), out loopId))
            {
                throw new InvalidActionPropertyException(
                    SetLoopRowProperties.BlockId.ToString(),
                    GetProperty(SetLoopRowProperties.BlockId));
            }

            int row;
            if (!int.TryParse(source.RecallEvaluator.TransformRecalls(GetProperty(SetLoopRowProperties.Row)), out row))
            {
                throw new InvalidActionPropertyException(
                    SetLoopRowProperties.Row.ToString(),
                    GetProperty(SetLoopRowProperties.Row));
            }

            #endregion

            // A missing or non-looping block makes the action do nothing beyond tracing, with a
            // null block name and id.
            SequenceBlock block = source.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceBlock(loopId);
            //check to see if block is not null and is looping
            if (block != null && block.IsLooping)
            {
                //set the current matrix for the target block
                source.RespondentSession.SetBlockMatrix(block.Id, row);

                // The row is stored as parsed, with no check against the block's loop size. On a
                // preload action the page being built may already use this block, so its matrix
                // must change now to take effect.
                if (source.IsPreloadAction)
                {
                    RespondentPage currentPage = RespondentContext.Current.CurrentPage;

                    // if we are on current page modify... else it will be used on next page update ...
                    if (currentPage.BlockId == loopId)
                    {
                        currentPage.Matrix = row;
                    }
                }
            }

            if (Evsano.Framework.Diagnostic.SurveyEngine.Tracer.IsEnabled)
            {
                // The null-conditional accesses keep the trace working when the block was not
                // found.
                Evsano.Framework.Diagnostic.SurveyEngine.Tracer.Add(new Evsano.Framework.Diagnostic.SurveyEngine.GenericTrace(source.Question.Id, source.Question.Name, "ActionSetLoopMessage", block?.Name, block?.Id, row));
            }
        }

        #endregion
    }
}
