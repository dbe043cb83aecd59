/*
 * Queues questions and the computed variables of their pre- and post-actions, then removes all of
 * the current respondent's matching stored answers in one call. Add is called per question before
 * CleanAll, and the counts report how much is queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class AnswerCleaner
    {
        private ActionExecutionSource source;
        private List<int> questionToClean = new List<int>();
        private List<string> computedVariableToClean = new List<string>();

        public AnswerCleaner(ActionExecutionSource _source)
        {
            source = _source;
        }

        public int QuestionToCleanCount
        {
            get
            {
                return questionToClean.Count;
            }
        }

        public int CleaningCount
        { 
            get 
            {
                return questionToClean.Count + computedVariableToClean.Count;
            }
        }

        public void Add(SequenceQuestion sequenceQuestion)
        {
            // Action variable names are queued only when the question reports computed variables;
            // the question id is queued in every case.
            if (sequenceQuestion.HasComputedVariables)
            {
                if (sequenceQuestion.HasPostActions && sequenceQuestion.PostActions.HasVariableDefined)
                {
                    computedVariableToClean.AddRange(sequenceQuestion.PostActions.VariableNames);
                }

                if (sequenceQuestion.HasPreActions && sequenceQuestion.PreLoadActions.HasVariableDefined)
                {
                    computedVariableToClean.AddRange(sequenceQuestion.PreLoadActions.VariableNames);
                }
            }
            this.questionToClean.Add(sequenceQuestion.Id);
        }

        public void CleanAll()
        {
            var dataMgr = source.Project.Respondents.DataManager;
            var dataProvider = source.Project.GetQuestionnaireDataProvider();
            // clean the question answers and the computed variables
            var variableNames = dataProvider.GetVariableNamesForQuestions(questionToClean.ToArray()).Union(computedVariableToClean).Distinct() ;
            // Question ids are turned into variable names and merged with the queued computed
            // names without duplicates; each answer is addressed through its block's current
            // matrix in the session.
            dataMgr.RemoveAnswers(source.RespondentSession.Respondent, variableNames.Select(variableName => new Evsano.API.AnswerInfo
            {
                VariableName = variableName,
                Matrix = source.RespondentSession.GetBlockMatrix(dataProvider.GetBlockId(variableName))
            }).ToArray());
        }
    }
}
