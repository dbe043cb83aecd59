/*
 * Detects a questionnaire flow that keeps revisiting the same question in the same matrix by
 * recording each visit and throwing QuestionnaireFlowInfiniteLoopException once a pair repeats too
 * often; Clear resets the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    public class InfiniteSequenceLoopValidator
    {
        List<VisitedQuestion> visitedQuestions;

        public InfiniteSequenceLoopValidator()
        {
            visitedQuestions = new List<VisitedQuestion>();
        }

        public void AddVisitedQuestion(int matrix, int questionId)
        {
            if (questionId > 0)
            {
                var vq = new VisitedQuestion(matrix, questionId);
                // Five earlier identical visits are allowed, so the sixth visit of a pair throws
                // and is not recorded. Matching uses default struct equality over both fields.
                if (visitedQuestions.Count(question => question.Equals(vq)) >= 5)
                    throw new QuestionnaireFlowInfiniteLoopException();

                visitedQuestions.Add(vq);
            }
        }

        public void Clear()
        {
            visitedQuestions.Clear();
        }

        private struct VisitedQuestion
        {
            int Matrix;
            int QuestionId;
            public VisitedQuestion(int _matrix, int _questionId)
            {
                Matrix = _matrix;
                QuestionId = _questionId;
            }
        }



    }
}
