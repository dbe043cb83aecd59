using System.Web.UI.HtmlControls;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine
{
    /// <summary>
    /// The desktop exit page (ExitSurvey.aspx): the termination message of the respondent leaving the
    /// survey, in the message block of its view (the view titles the page with it).
    /// </summary>
    public class ExitSurvey : ExitSurveyPage
    {
        protected HtmlForm form1;
        protected HtmlGenericControl MessageLabel;

        public override void RenderPageContent(Termination termination)
        {
            // Written as raw HTML, as the mobile exit page does: the message may hold markup.
            MessageLabel.InnerHtml = termination.Value;
        }
    }
}
