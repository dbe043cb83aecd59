namespace MelviVio.Web.Controls.Standard
{
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    /// <summary>
    /// Represents an answer to the currently logged in respondent's email.
    /// </summary>
    public class RespondentEmail : EmailAddressAnswer
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <returns>A answer.</returns>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            if (variable == null)
            {
                return null;
            }

            // The answer is typed as Email so it is stored as the respondent's address rather than
            // a plain system value.
            var answer = new SystemAnswer(variable.Id, variable.Name, this.Provider.CurrentMatrix, SystemAnswerType.Email);

            var value = this.GetFormValue(this.GetValidControlName(variable));
            if (!string.IsNullOrEmpty(value))
            {
                answer.AddMention(value, null);
            }

            return answer;
        }

        /// <summary>
        /// See super class.
        /// We override the method since this control is read-only.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <returns>See super class.</returns>
        protected override Answer GetAnswerForRender(IVariable variable)
        {
            var answer = (SystemAnswer)this.GetAnswerFromForm(variable);
            // A posted value takes priority; the logged-in respondent's email is used only when
            // nothing was posted.
            if (answer == null || answer.IsEmpty)
            {
                // With no current respondent, the empty or null answer from the form is returned
                // as it is.
                if (this.Provider.CurrentRespondent != null)
                {
                    answer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.Email, this.Provider.CurrentMatrix, this.Provider.CurrentRespondent.Email);
                }
            }

            return answer;
        }
    }
}
