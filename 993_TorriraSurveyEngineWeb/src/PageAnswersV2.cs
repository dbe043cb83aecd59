/*
 * Serves page answers from a supplied AnswerCollection, fixed to one matrix index, instead of the
 * base lookup. AddAnswers copies each incoming answer's mentions into that collection and also
 * pushes the answer to the respondent data provider and to the client-side tracked answers.
 */
namespace Torrira.SurveyEngine.Web
{
    using System.Collections.Generic;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.SurveyEngine;
    using BLL.Context;
    using BLL.QuestionnaireManagement;
    using BLL.SessionManagement;

    public class PageAnswersV2 : PageAnswers
    {
        private AnswerCollection answers;

        private int matrix;

        public PageAnswersV2(PageDefinition pageDefinition, ITimeZoneProvider timeZoneProvider,
            AnswerCollection answers, int matrix)
            : base(pageDefinition, timeZoneProvider)
        {
            this.answers = answers;
            this.matrix = matrix;
        }

        protected override List<Answer> ExtractAnswers()
        {
            return base.ExtractAnswers();
        }

        protected override Answer GetAnswer(ISurveyControl control, IVariable variable)
        {
            // The control is ignored; the lookup uses the variable name and the matrix index fixed
            // at construction.
            return this.answers.GetAnswer(variable.Name, matrix);
        }

        protected override bool HasValueChanged(Answer answer)
        {
            // Every answer counts as changed, so none is skipped as unchanged.
            return true;
        }

        public void AddAnswers(IList<Answer> newAnswers)
        {
            foreach (Answer answer in newAnswers)
            {
                // Querry the additional Mentions
                foreach (KeyValuePair<int, Mention> attributeAnswer in answer.Mentions)
                {
                    // Each mention becomes its own entry, keyed by the mention key; the last
                    // argument is passed as null.
                    this.answers.AddAnswer(answer.VariableId, answer.VariableName, answer.Matrix,
                        attributeAnswer.Key, attributeAnswer.Value.Value, null);
                }

                SurveyHttpContext.Current.RespondentDataProvider.SetAnswer(answer);

                RespondentContext.Current.ClientSideTrackedAnswers.AddOrUpdate(answer);
            }
        }

        public AnswerCollection GetAnswers()
        {
            return this.answers;
        }
    }
}
