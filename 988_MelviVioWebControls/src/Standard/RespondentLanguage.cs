namespace MelviVio.Web.Controls.Standard
{
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    /// <summary>
    /// Renders the language selected by the respondent for the survey.
    /// </summary>
    public class RespondentLanguage : BaseSystemChoiceControl
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <returns>See super class.</returns>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            var answer = (SystemAnswer)base.GetAnswerFromForm(variable);
            if (answer != null && !answer.IsEmpty)
            {
                // Only a non-empty answer is retyped as Language.
                answer.Type = SystemAnswerType.Language;
            }

            return answer;
        }

        /// <summary>
        /// We override the method to add a language to a question when the question is read only.
        /// We also override it to allow simulation of the control.
        /// </summary>
        /// <param name="variable">
        /// See super class.
        /// </param>
        /// <returns>
        /// See super class.
        /// </returns>
        protected override Answer GetAnswerForRender(IVariable variable)
        {
            var answer = (SystemAnswer)this.GetAnswerFromForm(variable);
            if (answer == null || answer.IsEmpty)
            {
                // Unlike the time zone control, the respondent's language is used even when it is
                // blank.
                if (this.Provider.CurrentRespondent != null)
                {
                    answer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.Language, this.Provider.CurrentMatrix, this.Provider.CurrentRespondent.Language);
                }
            }

            return answer;
        }
    }
}
