namespace MelviVio.Web.Controls.Standard
{
    using System.Collections.Generic;

    using System.Web.UI;

    using Evsano.API;
    using Evsano.API.Entities;

    using Evsano.API.SurveySimulator;

    /// <summary>
    /// Renders a text that can contain HTML.
    /// Typically, the question text is the HTML to render
    /// and this is contained in the "Content" setting. The
    /// language is available in the settings.
    /// </summary>
    public class Description : BaseSimpleControl
    {
        /// <summary>
        /// Makes sure the control isn't rendered outside the master page's
        /// HEAD tags.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            // We want to make sure the control doesn't show outside of the head tags.
        }

        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <returns>See super class.</returns>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // Always returns an empty-valued answer, since the control posts nothing of its own.
            return new Answer(variable.Id, variable.Name, this.Provider.CurrentMatrix, string.Empty);
        }

        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <param name="choiceProbabilities">See super class.</param>
        /// <returns>See super class.</returns>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            // Simulation gives the same empty answer as a real post.
            return this.GetAnswerFromForm(variable);
        }
    }
}
